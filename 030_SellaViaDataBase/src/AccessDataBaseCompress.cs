using JRO;
using System.IO;

namespace SellaVia.DataBase
{
    /// <summary>
    /// Zum Verkleinern von Access-Datenbankdateien
    /// </summary>
    public class AccessDataBaseCompress
    {
        /// <summary>
        /// Kompaktiert und repariert MS Access Datenbankdateien.
        /// </summary>
        /// <param name="name">Path of the file to compact</param>
        public static void CompactAndRepairDatabase(string name)
        {
            var jro = new JetEngineClass();            
            
            // A leftover .BAK is removed first, since compacting writes its output to that path.
            if (File.Exists(name + ".BAK"))
            {
                File.Delete(name + ".BAK");
            }

            jro.CompactDatabase("Data Source=" + name, "Data Source=" + name + ".BAK");

            // The original is replaced only after the compacted copy exists.
            if (File.Exists(name + ".BAK"))
            {
                File.Delete(name);
            }

            File.Move(name + ".BAK", name);
        }
    }
}
