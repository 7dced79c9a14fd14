/*
 * Writes a 0208 beverage line for an item whose CodigoTabelaBebidas is one of the listed table
 * codes, copying the table, group and brand from the item. Other items produce nothing.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
	public class Registro0208 : Registro
	{
        private readonly Alpha _codigoTabela = new Alpha("COD_TAB", 2, false, false, null);
        private readonly Alpha _codigoGrupo = new Alpha("COD_GRU", 2, false, false, null);
        private readonly Alpha _marca = new Alpha("MARCA_COM", 60, false, false, null);

        /// <summary>
        /// Only these two-digit strings match. The comparison is exact, so '1' or ' 01' is not
        /// accepted, and null never matches.
        /// </summary>
        private readonly string[] _tabelaBebidas = new string[]
        {
            "01","02","03","04","05","06","07","08","09","10","11","12","13"
        };

        public Registro0208() : base("0208")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoTabela);
            AddField(_codigoGrupo);
            AddField(_marca);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only index 1 is read, but the argument array still needs at least two entries.
            ItemContrib item = chaveRegistroSuperior[1] as ItemContrib ?? throw new Exception("Item não passado como parametro");

            if (IsTabelaCodigosBebidasPisCofins(item.CodigoTabelaBebidas))
            {
                _codigoTabela.Value = item.CodigoTabelaBebidas;
                _codigoGrupo.Value = item.CodigoGrupoBebidas;
                _marca.Value = item.MarcaComercialBebidas;
                AppendLine(stringBuilder);
            }
        }

        internal bool IsTabelaCodigosBebidasPisCofins(string codigoTabelaBebidas)
        {
            return _tabelaBebidas.Contains(codigoTabelaBebidas);
        }
    }
}
