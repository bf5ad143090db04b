using System;
using System.Linq;
using VALVOBEX.RapidReport;

namespace RapidReportDrop
{
    /// <summary>
    /// Does what Explorer does when image files are dropped on a .r8r file: RapidReportDrop
    /// target.r8r image1.jpg image2.jpg ... hands the drop to the Rapid Report drop handler.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("RapidReportDrop target.r8r image.jpg [image.jpg ...]");
                return;
            }
            Console.WriteLine(new FileDropCounter().Drop(args[0], args.Skip(1).ToArray()));
        }
    }
}
