// Stand-in for the missing report engine's report validation: finds objects whose names repeat,
// and objects that stand outside their band.
using System.Collections.Generic;
using System.Linq;

namespace FastReport.Utils
{
    public class ValidationError
    {
        public enum ErrorLevel { Warning, Error }

        public ValidationError(string name, ErrorLevel level, string message, Base obj)
        {
            Name = name;
            Level = level;
            Message = message;
            Object = obj;
        }

        public string Name { get; }
        public ErrorLevel Level { get; }
        public string Message { get; }
        public Base Object { get; }
    }

    public static class Validator
    {
        /// <summary>The faults of a report: a name used twice is an error, an object outside its band a warning.</summary>
        public static List<ValidationError> ValidateReport(Report report)
        {
            List<ValidationError> list = new List<ValidationError>();
            if (report == null)
                return list;
            foreach (IGrouping<string, Base> group in report.AllObjects.Where(o => o.Name != "").GroupBy(o => o.Name).Where(g => g.Count() > 1))
                foreach (Base obj in group.Skip(1))
                    list.Add(new ValidationError(obj.Name, ValidationError.ErrorLevel.Error, Res.Get("Messages,Validator,DuplicateName"), obj));
            foreach (BandBase band in report.AllObjects.OfType<BandBase>())
                foreach (ReportComponentBase obj in band.Objects.Where(o => o.Left < 0 || o.Top < 0 || o.Bottom > band.Height || (band.Width > 0 && o.Right > band.Width)))
                    list.Add(new ValidationError(obj.Name, ValidationError.ErrorLevel.Warning, Res.Get("Messages,Validator,OutOfBand"), obj));
            return list;
        }
    }
}
