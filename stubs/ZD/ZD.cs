// Stand-in for the ZD library's namespace, which DecorationManager imports and uses nothing from.
namespace ZD {
	public class ZDatabase {
	}
}
