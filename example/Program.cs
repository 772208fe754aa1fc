using System;
using System.Globalization;
using System.Text;
using System.Threading;
using GALRIVAN.Commons;

namespace GALRIVAN.Commons.Example
{
    // Prints an amount given on the command line in Vietnamese words and in the NumberFormat
    // setting of App.config.
    class Program
    {
        static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string amount = args.Length > 0 ? args[0] : "1500000";
            Console.WriteLine(TextNumber.NumerToText(amount, "đồng", "xu"));
            Console.WriteLine(Common.GetNumberString(Common.ParseDouble(amount)));
        }
    }
}
