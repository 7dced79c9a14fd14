/*
 * Describes an output file: separator and line-break characters, a name prefix, a date-stamp flag,
 * an extension, blocks and records. CreateFile writes the file under a path for a CNPJ or CPF and
 * returns its name.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sintegra;

namespace GaldeZa.DI.Sped
{
    public interface IArquivo
    {
        char Delimiter { get; }

        /// <summary>
        /// NewLine is one char, so a two-character line ending cannot be expressed through it.
        /// </summary>
        char NewLine { get; }

        string FileNamePrefix { get; }

        bool AddStampDate { get; }

        IList<IBlocoArquivo> Blocos { get; set; }

        string Ext { get; set; }

        ///<summary>Cria Arquivo Speed Fiscal::Ret: Nome Arquivo</summary>
        string CreateFile(string pPath, string cnpjOuCpf);

        string TipoArquivo { get; set; }

        IList<IRegistro> Registros { get; set; }
    }
}
