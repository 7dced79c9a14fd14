/*
 * Provides two IStringBuilder implementations. StringBuilderSped forwards every call to a wrapped
 * StringBuilder, so its output stays in memory and can be measured, cleared, edited and read back.
 * StringBuilderSpedWriter writes straight to a StreamWriter and cannot revise anything it has
 * already written.
 */
using System;
using System.IO;
using System.Text;

namespace GaldeZa.DI.Sped
{
    public class StringBuilderSped : GaldeZa.DI.Sped.IStringBuilder
    {
        private readonly StringBuilder _stringBuilder;

        public StringBuilderSped(StringBuilder stringBuilder) {
            _stringBuilder = stringBuilder;
        }

        public void AppendLine()
        {
            _stringBuilder.AppendLine();
        }

        public void Append(char value) 
        {
            _stringBuilder.Append(value);
        }

        public void Append(object value)
        {
            _stringBuilder.Append(value);
        }

        public int Length => _stringBuilder.Length;

        public void Clear()
        {
            _stringBuilder.Clear();
        }

        public void Replace(string oldValue, string newValue)
        {
            _stringBuilder.Replace(oldValue, newValue);
        }

        public override string ToString()
        {
            return _stringBuilder.ToString();
        }
    }

    public class StringBuilderSpedWriter : GaldeZa.DI.Sped.IStringBuilder
    {
        private readonly StreamWriter _stringBuilder;
        /// <summary>
        /// Counts Append calls, not characters, and AppendLine adds nothing. Appending "abc"
        /// therefore raises Length by 1 here but by 3 in StringBuilderSped.
        /// </summary>
        private int _lenght;

        public StringBuilderSpedWriter(StreamWriter streamWriter)
        {
            _stringBuilder = streamWriter;
        }

        public void AppendLine()
        {
            _stringBuilder.WriteLine();
        }

        public void Append(char value)
        {
            _lenght++;
            _stringBuilder.Write(value);
        }

        public void Append(object value)
        {
            _lenght++;
            _stringBuilder.Write(value);
        }

        public int Length => _lenght;

        public void Clear()
        {
            // Written text is already in the stream, so clearing is refused with
            // NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Does nothing, and text already written is left as it was.
        /// </summary>
        public void Replace(string oldValue, string newValue)
        {
        }

        public override string ToString()
        {
            return _stringBuilder.ToString();
        }
    }
}
