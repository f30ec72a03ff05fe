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

        /// <summary>
        /// The loaded control named file_group_name as the online program names it (file:product.control,
        /// lower case); null when its plug-in is not loaded.
        /// </summary>
        public static ICtrl FindCtrl(string file_group_name)
        {
            foreach (ComProtocol cp in ComProtocols)
                foreach (ICtrl ic in AllCtrls(cp.iComProtocol))
                    if ((cp.file + ":" + cp.iComProtocol.Name + "." + ic.Name).ToLower() == file_group_name) return ic;
            return null;
        }

        /// <summary>The controls of a product that the online program drives.</summary>
        public static List<ICtrl> AllCtrls(IProduct iProduct)
        {
            return iProduct.OnCtrls ?? new List<ICtrl>();
        }
    }
}
