using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Common.ICtrls;
using Common.MethodUC;

namespace Common
{
    public static partial class Gbl
    {
        /// <summary>The products loaded from the plug-in DLLs, in load order.</summary>
        public static List<ComProtocol> ComProtocols = new List<ComProtocol>();
        /// <summary>The plug-in DLL files that were loaded.</summary>
        public static List<string> Dlls = new List<string>();

        /// <summary>
        /// Loads a plug-in DLL and creates each product it holds; the product classes need not be
        /// public, only their constructors.
        /// </summary>
        public static void LoadCtrlGroups(string file)
        {
            Assembly asm = Assembly.LoadFrom(file);
            foreach (Type type in asm.GetTypes())
            {
                if (type.IsAbstract || type.IsInterface || !typeof(IProduct).IsAssignableFrom(type)) continue;
                ComProtocol cp = new ComProtocol();
                cp.iComProtocol = (IProduct)Activator.CreateInstance(type);
                cp.file = Path.GetFileName(file);
                ComProtocols.Add(cp);
            }
            if (!Dlls.Contains(file)) Dlls.Add(file);
        }

        /// <summary>The controls of a product that the online program drives.</summary>
        public static List<ICtrl> AllCtrls(IProduct iProduct)
        {
            return iProduct.OnCtrls ?? new List<ICtrl>();
        }
    }
}
