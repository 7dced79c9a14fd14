/*
 * Writes the T9 line: the register code followed by a 100-character reserved field, which is never
 * assigned and so renders as 100 spaces.
 */
using GaldeZa.DI.Dimob.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public class DimobRegistroT9 : RegistroDimob, IRegistrosMovimentoDimob
    {
        private readonly AlfaDimob _reservado = new AlfaDimob("Reservado", 100, true, true);

        public DimobRegistroT9(DimobCadastroDaEmpresa cadastroDaEmpresa,  IArquivo dimobArquivo) : base("T9")
        {
            AddField(_reservado);
        }

        /// <summary>
        /// Writes exactly one line per call, independent of any data.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            AppendLine(stringBuilder);
        }
    }

}
