using System;
using System.Linq;
using System.Windows.Forms;
using Rendario.Common.Metadata;

namespace MetadataExample
{
    /// <summary>
    /// Loads a metadata file, tells whether it is valid, and prints the XML of its copy. With
    /// --grid it also shows the metadata in a PropertyGrid and prints the XML again when the
    /// window is closed.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            var grid = args.Contains("--grid");
            var fileName = args.FirstOrDefault(arg => arg != "--grid");
            if (fileName == null)
            {
                Console.Error.WriteLine("usage: MetadataExample.exe FILE [--grid]");
                return 2;
            }

            MetadataQuantified metadata;
            Exception exception;
            if (!MetadataQuantified.LoadFromFile(fileName, out metadata, out exception))
            {
                Console.Error.WriteLine("Cannot load " + fileName + ": " + FirstLine(exception));
                return 1;
            }

            Console.WriteLine(metadata.IsValid(out exception) ? "Valid." : "Not valid: " + FirstLine(exception));
            Console.WriteLine(((MetadataQuantified)metadata.Copy()).Serialize());

            if (grid)
            {
                GasTypeValuesConverter.Values = new[] { "Pt", "W", "C", "XeF2" };
                DetectorNameValuesConverter.Values = new[] { "ETD", "TLD", "CCD", "EDS" };
                // Categorized without Alphabetical keeps the section order that MetadataConverter gives.
                using (var form = new Form { Text = fileName, Width = 600, Height = 800 })
                {
                    form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, PropertySort = PropertySort.Categorized, SelectedObject = metadata });
                    Application.Run(form);
                }
                Console.WriteLine(metadata.Serialize());
            }
            return 0;
        }

        private static string FirstLine(Exception exception)
        {
            // A loader's message may hold the inner cause; the first line names the problem.
            var inner = exception.InnerException ?? exception;
            return inner.Message.Split('\n')[0].Trim();
        }
    }
}
