/*
 * Describes one record field: name, length, scale, fixed and mandatory flags, an untyped value and
 * a date format string.
 */
namespace GaldeZa.DI.Sped
{
    public interface ICampo
    {
        string Name { get; set; }

        /// <summary>
        /// Length and Scale are short, so they stay within -32768 to 32767.
        /// </summary>
        short Length { get; set; }

        short Scale { get; set; }

        bool IsFixed { get; set; }

        bool IsMandatory { get; set; }

        object Value { get; set; }

        string FormatoData { get; set; }
    }
}
