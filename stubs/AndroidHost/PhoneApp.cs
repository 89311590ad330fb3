// Stand-in of the phone app that hosts the game (the Android app cannot run here). It prints each
// call it gets as "host: method(args)" and, where the real app answers, answers the same way:
// through UnitySendMessage("untiyToAndroid", callback, json) on the next frame, with the answer
// read from its settings file. Its pages are only printed; the user answers them with "click".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AndroidHost
{
    public class PhoneApp
    {
        // The game's call and the callback the app answers it with.
        static readonly Dictionary<string, string> callbacks = new Dictionary<string, string>
        {
            ["getCubeNumber"] = "setCodeNum",
            ["getCompleteRedList"] = "showChuangguanHongbao",
            ["showPassGameRedPack"] = "showPassLevelSuccess",
            ["getPassGameRedPack"] = "showPassGameRedPack",
            ["getCoinRedPack"] = "showCleanUpRedPack",
            ["getNewRedPack"] = "isNewPersonRedPack",
            ["getSignInfo"] = "setSignInList",
            ["lookAdToSign"] = "refreshQiandao",
            ["gotoRewardVideo"] = "LookAdSuccess",
        };

        readonly JObject settings;

        public PhoneApp(string settingsFile)
        {
            settings = JObject.Parse(File.ReadAllText(settingsFile));
        }

        /// <summary>Registers the app as com.unity3d.player.UnityPlayer.currentActivity, and its toasts.</summary>
        public void Register()
        {
            var activity = new AndroidJavaObject(Call);
            AndroidJavaClass.Registered["com.unity3d.player.UnityPlayer"] = (name, args) => name == "currentActivity" ? activity : null;
            AndroidJavaClass.Registered["android.widget.Toast"] = (name, args) => new AndroidJavaObject((method, _) =>
            {
                Console.WriteLine("toast: " + args[1]);
                return null;
            });
        }

        /// <summary>The answer in the settings: a string as it is, anything else as JSON; "" when missing.</summary>
        string Answer(string method)
        {
            JToken answer = settings[method];
            if (answer == null) return "";
            return answer.Type == JTokenType.String ? (string)answer : answer.ToString(Formatting.None);
        }

        object Call(string method, object[] args)
        {
            Console.WriteLine("host: " + method + "(" + string.Join(", ", args) + ")");
            if (method == "getUserInfo") return Answer(method);
            // Without the "1", getCoinRedPack only counts the cleared coin tile.
            if (!callbacks.TryGetValue(method, out string callback) || (method == "getCoinRedPack" && args.Length == 0)) return null;
            string message = method == "gotoRewardVideo" ? (string)args.FirstOrDefault() ?? ""
                : method == "lookAdToSign" ? "" : Answer(method);
            Engine.UnitySendMessage("untiyToAndroid", callback, message);
            return null;
        }
    }
}
