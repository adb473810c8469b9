/*
 * Loads each embedded ".dll" resource that has no file of the same name beside the executable into
 * memory. It then serves those assemblies to the runtime through AssemblyResolve before starting
 * FormDesigner.App.Main. The handler must be registered before App.Main runs, or the first use of
 * an embedded assembly fails to load.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

public class Program
{
    /// <summary>
    /// WPF requires the UI thread to be single-threaded apartment.
    /// </summary>
    [STAThread]
    public static void Main()
    {
        FileInfo ExeFileInfo = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
        string currentDirPath = ExeFileInfo.Directory.FullName;

        Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();

        Assembly _assembly = Assembly.GetExecutingAssembly();
        string[] dllNames = _assembly.GetManifestResourceNames().Where(n => n.EndsWith(".dll")).ToArray();
        foreach (string dllName in dllNames)
        {
            // A file on disk takes precedence: normal probing finds it, so the embedded copy is
            // not loaded.
            if (!File.Exists(Path.Combine(currentDirPath, dllName)))
            {
                using (Stream assemblyData = _assembly.GetManifestResourceStream(dllName))
                {
                    if (assemblyData == null)
                    {
                        continue;
                    }
                    var assemblyRawBytes = new Byte[assemblyData.Length];
                    assemblyData.Read(assemblyRawBytes, 0, assemblyRawBytes.Length);
                    try
                    {
                        // Resources that are not valid assemblies, or that fail to load, are
                        // skipped silently.
                        assemblies.Add(dllName, Assembly.Load(assemblyRawBytes));
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
            }
        }

        AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
        {
            AssemblyName assemblyName = new AssemblyName(e.Name);
            string dllName = assemblyName.Name + ".dll";
            if (assemblies.ContainsKey(dllName))
            {
                return assemblies[dllName];
            }
            // Returning null leaves resolution to the runtime's other handlers, and otherwise a
            // load error.
            return null;
        };

        FormDesigner.App.Main();
    }
}
