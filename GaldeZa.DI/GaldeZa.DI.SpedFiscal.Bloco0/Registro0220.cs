/*
 * Writes unit-conversion lines for an item, one for each conversion the store lists under the
 * item's code. It runs through the three-argument Append called by the parent item record. The
 * general Append writes nothing. The set of columns depends on the layout version, chosen in the
 * constructor.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0220 : Registro, IRegistroItem
    {
        private readonly IFiscalStore _storeFiscal;
        private readonly Alpha _unidadeConvertida = new Alpha("UNID_CONV", 6, false, false);
        /// <summary>
        /// Conversion factor, 18 digits long with 6 decimal places.
        /// </summary>
        private readonly Numerico _fatorConversao = new Numerico("FAT_CONV", 18, false, false, 6);
        private readonly Alpha _codigoBarras = new Alpha("COD_BARRA", 100, false, false);

        public static readonly string[] ModelosC177ComplementoItem = new[] { "01", "55" };

        public static readonly string[] SituacaoDocumentosRegulares = new[] { "00", "01" };

        public Registro0220(IFiscalStore storeFiscal) : base("0220")
        {
            _storeFiscal = storeFiscal;
            AddFields();
        }

        private void AddFields()
        {
            // From v100_2023 a barcode column is added after the factor. Earlier layouts have only
            // unit and factor.
            if (_storeFiscal.VersaoLayoutEnum >= VersaoLayout.v100_2023)
            {
                AddFieldsLayout16();
                return;
            }
           
            AddFieldsLayout15();
        }

        private void AddFieldsLayout15()
        {
            AddField<Alpha>(_unidadeConvertida);
            AddField<Numerico>(_fatorConversao);
        }

        private void AddFieldsLayout16()
        {
            AddField<Alpha>(_unidadeConvertida);
            AddField<Numerico>(_fatorConversao);
            AddField<Alpha>(_codigoBarras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento, Item item)
        {
            // With no conversion dictionary, or an item without a code, nothing is written.
            if (_storeFiscal.UnidadesConvertidasPorItem == null ||
                string.IsNullOrEmpty(item.Codigo))
            {
                return;
            }

            if (!_storeFiscal.UnidadesConvertidasPorItem.TryGetValue(item.Codigo, out var unidadesConvertidas))
            {
                return;
            }

            // One line per conversion, in the order of the stored list. The fields are overwritten
            // on each pass.
            foreach (var unidade in unidadesConvertidas)
            {
                _unidadeConvertida.Value = unidade.Unidade;
                _fatorConversao.Value = unidade.FatorConversao;
                AppendLine(stringBuilder);
            }
        }
    }
}
