/*
 * On a click, sends a configured message with a string argument to each listed object, then
 * optionally loads a scene and plays the touch sound, in that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchMessage : MonoBehaviour
{
    [System.Serializable]
    public class SendObject
    {
        public SendObject(GameObject sendObject, string methodName, string stringParam)
        {
            this.sendObject = sendObject;
            this.methodName = methodName;
            this.stringParam = stringParam;
        }
        /// <summary>
        /// Leaves all three fields at their defaults.
        /// </summary>
        public SendObject()
        {

        }
        public GameObject sendObject;
        public string methodName;
        public string stringParam;

    }
    /// <summary>
    /// Must not be null when a click arrives, since OnClick reads Count without a check.
    /// </summary>
    public List<SendObject> sendObjects;
    public bool sendObjectActivate = true;

    // ----------------------------------

    public string nextSceneName;
    public bool nextSceneSame;

    public bool playSound = true;

    // ----------------------------------

    public bool onClickFlag = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        // When false, the whole click is ignored: no messages, no scene load and no sound.
        if (!onClickFlag)
        {
            return;
        }

        for (int i = 0; i < sendObjects.Count; i++)
        {

            if (sendObjects[i].sendObject != null)
            {
                // An inactive target is activated before it is sent the message.
                if (sendObjectActivate)
                {
                    if (!sendObjects[i].sendObject.activeSelf)
                    {
                        sendObjects[i].sendObject.SetActive(true);
                    }
                }

                try
                {
                    // DontRequireReceiver means a target without the method raises no error. Any
                    // exception is caught, so later entries, the scene load and the sound still
                    // run.
                    sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);


                }
                catch { }
            }

        }


        // nextSceneSame takes priority and reloads the current scene by name. Otherwise a null or
        // empty nextSceneName loads nothing.
        if (nextSceneSame)
        {
            SceneManager2.instance.Load(Application.loadedLevelName);
        }
        else
        {
            if (!string.IsNullOrEmpty(nextSceneName))
            {
                SceneManager2.instance.Load(nextSceneName);
            }
        }

        if (playSound)
        {
            MainManager.instance.PlaySound(MainManager.SoundType.TouchSound);
        }

    }
}
