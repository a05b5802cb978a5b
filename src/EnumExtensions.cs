/*
 * Bit-flag test for any enum: converts both values to 64-bit unsigned and reports whether every
 * bit of flag is also set in self. A zero flag always gives true.
 */
using System;

public static class EnumExtensions
{
    public static bool HasFlag(this System.Enum self, System.Enum flag)
    {
        // 型が不正な場合は例外
        if (self.GetType() != flag.GetType())
        {
            throw new System.ArgumentException("flag の型が、現在のインスタンスの型と異なっています。");
        }

        // 列挙型は既定で列挙定数が基底型へビットキャストされている
        var compared = System.Convert.ToUInt64(self);     // 比較元
        var compare = System.Convert.ToUInt64(flag);      // 比較先

        // 論理積の結果が単独の列挙子と等しいかどうか
        return (compared & compare) == compare;
    }
}
