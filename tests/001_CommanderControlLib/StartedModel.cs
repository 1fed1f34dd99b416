using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using P2CDatabase;
using P2CModel.Model;
using UtilsLib.Generic;

namespace Security.Tests.CommanderControlLib
{
    /// <summary>
    /// Starts the main model once, as EvidenceTests does: settings answer their type's default and a temp folder for paths; the program's image keeper gives a report its icons.
    /// </summary>
    internal class StartedModel : RealProxy
    {
        private static readonly object once = new object();
        private static bool started;

        private StartedModel() : base(typeof(IConfig)) { }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Type type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object value = type == typeof(string) ? Path.GetTempPath()
                : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }

        public static Model Get()
        {
            lock (once)
            {
                if (!started)
                {
                    string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    Directory.CreateDirectory(dir);
                    Model.MainModel.Init((IConfig)new StartedModel().GetTransparentProxy(), global::CommanderControlLib.Common.ImageKeeper, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
                    started = true;
                }
            }
            return Model.MainModel;
        }

        /// <summary>A new case in a temporary folder, made the active one.</summary>
        public static Case NewActiveCase()
        {
            Model model = Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Case activeCase = Case.Create(Path.Combine(dir, "c1.p2c"), new dorlafen.Interfaces.CaseDB.CaseInfo { CaseName = "c1" });
            model.ActiveCase = activeCase;
            return activeCase;
        }
    }
}
