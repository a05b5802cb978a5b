/*
 * Drives a radial countdown. Each frame, Update drains the back sprite's fill by the elapsed
 * seconds. Each time the fill empties it refills to full and lowers the shown number, and when the
 * number reaches zero it sends every configured message to its target object. The drain pauses
 * while frontObject exists and is active, or after CountDownStop clears countDownFlag. Enabling
 * the object calls Init, which restarts the count from numberStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CountDown : MonoBehaviour
{
    public UISprite backSprite;
    public UISprite numberSprite;

    public int numberStart;
    int numberCurrent;

    public GameObject frontObject;

    public List<SendObject> sendObjects;

    bool countDownFlag = true;


    /// <summary>
    /// One message to send when the count reaches zero: the target object, the method name to call
    /// on it, and a single string argument.
    /// </summary>
    [Serializable]
    public class SendObject
    {
        public GameObject sendObject;
        public string methodName;
        public string stringParam;
    }

    void Awake()
    {

    }

    void OnEnable()
    {
        Init();
    }


    public void Init()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        numberCurrent = numberStart;
        countDownFlag = true;
        // Sprite names are built from the number, so a numberStart of 3 shows num_3.
        numberSprite.spriteName = "num_" + numberCurrent;
    }

    public void End()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
       
    }


    // Update is called once per frame
    void Update()
    {
        if (frontObject != null)
        {
            if (!frontObject.activeSelf && countDownFlag)
            {
                backSprite.fillAmount -= Time.deltaTime;
            }

        }
        else
        {
            if (countDownFlag)
            {
                backSprite.fillAmount -= Time.deltaTime;
            }
            
        }

        // The fill drops by one unit per second of frame time, so each number stays up for about
        // one second before the next tick.
        if (backSprite.fillAmount <= 0f)
        {
            backSprite.fillAmount = 1f;

            numberCurrent--;

            numberSprite.spriteName = "num_" + numberCurrent;

            // Messages go out only on the tick where the count lands exactly on zero.
            if (numberCurrent == 0)
            {
                for (int i = 0; i < sendObjects.Count; i++)
                {
                    if (sendObjects[i].sendObject != null)
                    {
                        // DontRequireReceiver means a target with no matching method is skipped
                        // without an error.
                        sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }



        }
    }

    /// <summary>
    /// Clearing the flag stops the drain until Init sets it again.
    /// </summary>
    void CountDownStop()
    {
        countDownFlag = false;
    }



}
