/*
 * Builds the "0205" record from four fields (previous item description, start date, end date and
 * previous item code), registers them in the constructor, and writes them as one line through the
 * inherited AppendLine when Append is called.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.RessarcimentoICMSCat42.Bloco0
{
    public class Registro0205 : Registro, IRegistroItem
    {
        private readonly IRessarcimentoCat42Store _ressarcimentoCat42storeFiscal;

        private readonly Alpha _descricaoAnterior = new Alpha("DESCR_ANT_ITEM", 255);
        private readonly NumericoData _dataInicio = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);
        private readonly Alpha _codigoAnterior = new Alpha("COD_ANT_ITEM", 60, false, true);

        public Registro0205(IRessarcimentoCat42Store ressarcimentoCat42storeFiscal) : base("0205")
        {
            _ressarcimentoCat42storeFiscal = ressarcimentoCat42storeFiscal;

            NotIncludeLineDelimiter = true;
            NewLineCharacter = "\r\n";

            // The fields are added only after the line settings above are set, and the call order
            // in AddFields fixes the order of the four fields.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_descricaoAnterior);
            AddField(_dataInicio);
            AddField(_dataFinal);
            AddField(_codigoAnterior);
        }

        /// <summary>
        /// The parent record keys are ignored, and the fields are written with whatever values they
        /// hold at this point.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento, Item item)
        {
        }
    }
}
