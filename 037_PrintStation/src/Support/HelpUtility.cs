/*
 * Opens PrintStation.chm from the executing assembly's folder at its /Application/<topic>.html
 * page, so callers pass only a bare topic name with no extension.
 */
using System.Windows;
using System.IO;
using System.Reflection;

namespace PrintStation.Support
{
    class HelpUtility
    {
        public static void ShowHelp(string topic)
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            string filePath = Path.GetDirectoryName(myAssembly.Location);
            filePath = Path.Combine(filePath, "PrintStation.chm");
            string show = "/Application/" + topic + ".html";
            System.Windows.Forms.Help.ShowHelp(null, filePath, show);
        }
    }

}
