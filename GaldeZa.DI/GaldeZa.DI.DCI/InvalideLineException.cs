/*
 * Validation error carrying the failing field's name; the message goes to Exception, and Control
 * is left for callers to set.
 */
using System;
using System.Windows.Forms;

namespace GaldeZa.DI.DCI
{
    public class InvalideLineException : Exception
    {
        public string InvalideFieldName { get; set; }
        public Control Control { get; set; }

        public InvalideLineException(string InvalideFieldName, string message):base(message)
        {
            this.InvalideFieldName = InvalideFieldName;
        }
    }
}
