// Stand-in for Unity's Java bridge (not Unity itself) and for the game's Android shell behind
// UnityPlayer.currentActivity, with its payment, ad, review and redeem-code services. The shell
// is not here: AndroidActivity prints each call and answers the way the shell does, with
// UnitySendMessage to the GameObject "Service". Payment is refused unless a test switches it on;
// the redeem-code server always refuses, so show_Ex_Dialog gets no answer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public virtual void Call(string methodName, params object[] args)
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidActivity();
        }
    }

    public class AndroidActivity : AndroidJavaObject
    {
        public static List<string> Calls = new List<string>();
        public static bool PaymentSucceeds;

        public override void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Console.WriteLine("[android] " + call);
            Calls.Add(call);
            switch (methodName)
            {
                case "SDKPay":
                    Answer("GetPayCallback", PaymentSucceeds ? "true" : "false");
                    break;
                case "check_Budan_Now":
                    Answer("GetBudanCallback", "0");
                    break;
                case "show_Inter_Video_Ad":
                    Answer("GetVideoCallback", "true");
                    break;
                case "show_Cm_Dialog":
                    Answer("GetCmCallback", "true");
                    break;
                case "get_Show_Video_Button":
                    Answer("GetValueOfVideoCallback", "1");
                    break;
                case "get_Show_Cm_Button":
                    Answer("GetValueOfCommentCallback", "1");
                    break;
                case "get_NoTest_BL":
                    Answer("GetPercentCallback", "30");
                    break;
                case "get_Show_Ad_Level":
                    Answer("GetShowAdsLevel", "3");
                    break;
                case "get_Show_Hutui_Button":
                    Answer("GetValueOfHutuiCallback", "1");
                    break;
            }
        }

        static void Answer(string method, string value)
        {
            Console.WriteLine("[android] -> Service." + method + "(\"" + value + "\")");
            GameObject.Find("Service").SendMessage(method, value);
        }
    }
}
