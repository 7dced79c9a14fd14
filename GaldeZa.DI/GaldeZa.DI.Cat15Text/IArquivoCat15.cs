/*
 * Contract for a CAT 15 text file: a list of records whose text GetContent builds and CreateFile
 * writes under a path and name, plus this file's hash and the previous file's hash.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Cat15Text
{
    /// <summary>
    /// Interface de Arquivo do CAT 15
    /// </summary>
    public interface IArquivoCat15
    {
        string NewLine { get; }
        string FileNamePrefix { get; }
        IList<IRegistroCat15> Registros { get; set; }
        string TipoArquivo { get; set; }

        string CreateFile(string pPath, string pFileName);
        IStringBuilder GetContent();
        string Hash { get; set; }
        string HashArquivoAnterior { get; set; }
    }
}
