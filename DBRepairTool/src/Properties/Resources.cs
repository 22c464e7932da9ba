/*
 * Reads one bitmap from the assembly's embedded "DBRepairTool.Properties.Resources" set through a
 * shared static ResourceManager, looked up again on each property read.
 */
namespace DBRepairTool.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The images of Resources.resx beside this file.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan = new ResourceManager("DBRepairTool.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap _16x16_help
        {
            // A missing name gives null, while a resource of another type makes the cast throw.
            get { return (Bitmap)resourceMan.GetObject("_16x16_help"); }
        }
    }
}
