// Stand-in for the mXparser library's Function (not served by NuGet): it hands the formula on to
// the info.lundin.math package's ExpressionParser.
using System;
using System.Globalization;
using info.lundin.math;

namespace org.mariuszgromada.math.mxparser
{
    public class Function
    {
        private readonly ExpressionParser parser = new ExpressionParser();
        private readonly string body;

        /// <summary>Takes a definition such as "f(x) = x^2".</summary>
        public Function(string definition)
        {
            body = definition.Substring(definition.IndexOf('=') + 1);
            parser.Culture = CultureInfo.InvariantCulture;
            parser.Values.Add("x", 0.0);
            parser.Values.Add("e", Math.E);
        }

        /// <summary>NaN where the body cannot be parsed, as mXparser gives; it never throws.</summary>
        public double calculate(double x)
        {
            parser.Values["x"].SetValue(x);
            try
            {
                return parser.Parse(body);
            }
            catch (Exception)
            {
                return double.NaN;
            }
        }
    }
}
