/*
 * Abstracts the text buffer that records write into: appending a char or any object, line breaks,
 * length, clearing, and string replacement.
 */
namespace GaldeZa.DI.Sped
{
    public interface IStringBuilder
    {
        void AppendLine();

        void Append(char value);

        void Append(object value);

        int Length { get; }

        void Clear();

        void Replace(string quantidadetotal, string toString);
    }
}
