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

        // The shell's answer to a call: the method it calls on "Service" and the value it sends.
        static Dictionary<string, string[]> answers = new Dictionary<string, string[]>
        {
            { "check_Budan_Now", new[] { "GetBudanCallback", "0" } },
            { "show_Inter_Video_Ad", new[] { "GetVideoCallback", "true" } },
            { "show_Cm_Dialog", new[] { "GetCmCallback", "true" } },
            { "get_Show_Video_Button", new[] { "GetValueOfVideoCallback", "1" } },
            { "get_Show_Cm_Button", new[] { "GetValueOfCommentCallback", "1" } },
            { "get_NoTest_BL", new[] { "GetPercentCallback", "30" } },
            { "get_Show_Ad_Level", new[] { "GetShowAdsLevel", "3" } },
            { "get_Show_Hutui_Button", new[] { "GetValueOfHutuiCallback", "1" } },
        };

        public override void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Console.WriteLine("[android] " + call);
            Calls.Add(call);
            string[] answer;
            if (methodName == "SDKPay")
            {
                Answer("GetPayCallback", PaymentSucceeds ? "true" : "false");
            }
            else if (answers.TryGetValue(methodName, out answer))
            {
                Answer(answer[0], answer[1]);
            }
        }

        static void Answer(string method, string value)
        {
            Console.WriteLine("[android] -> Service." + method + "(\"" + value + "\")");
            GameObject.Find("Service").SendMessage(method, value);
        }
    }
}
