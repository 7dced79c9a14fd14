/*
 * Writes at most one 0208 line per item, with the beverage table code, group and brand, when
 * called by a parent such as Registro0200 through IRegistroItem.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Services.Interfaces.Sped;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0208 : Registro, IRegistroItem
    {
        private readonly Alpha _codigoTabela
            = new Alpha("COD_TAB", 2, false);
        private readonly Alpha _codigoGrupo
            = new Alpha("COD_GRU", 2, false);
        private readonly Alpha _marca
            = new Alpha("MARCA_COM", 60, false);

        public Registro0208()
            : base("0208")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoTabela);
            AddField(_codigoGrupo);
            AddField(_marca);
        }

        /// <summary>
        /// Writes a line from whatever values the three fields currently hold, without setting
        /// them.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento, Item item)
        {
            // Items outside the beverage code table get no line. For the others, all three fields
            // are overwritten before the write, so no value carries over from the previous item.
            if (!item.IsTabelaCodigosBebidasPisCofins())
                return;
            _codigoTabela.Value = item.CodigoTabelaBebidas;
            _codigoGrupo.Value = item.CodigoGrupoBebidas;
            _marca.Value = item.MarcaComercialBebidas;
            AppendLine(stringBuilder);
        }
    }
}
