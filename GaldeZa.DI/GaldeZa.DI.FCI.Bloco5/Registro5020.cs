/*
 * Writes one 5020 line per item of the stored FCI file, sorted by Id, and reuses one set of field
 * objects for every line. The constructor registers the eight fields in output order. For each
 * item, SetItem overwrites their values and AppendLine writes them. Any child records are appended
 * after all the item lines.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.FCI.Bloco5
{
    public class Registro5020 : Registro
    {
        private readonly IStoreFci _storeFci;
        private readonly Alpha _nomeMercadoria = new Alpha("NOME_MERCADORIA", 255, false, false, null);
        private readonly NumericoCodigoIdentificacao _ncm = new NumericoCodigoIdentificacao("CODIGO_NCM", 8, true);
        private readonly Alpha _codigoMercadoria = new Alpha("CODIGO_MERCADORIA", 50, false, false, null);
        private readonly NumericoCodigoIdentificacao _gtin = new NumericoCodigoIdentificacao("CODIGO_GTIN", 14, true);
        private readonly Alpha _unidade = new Alpha("UNIDADE_MERCADORIA", 6, false, false, null);
        private readonly Numerico _valorSaida = new Numerico("VALOR_SAIDA_MERCADORIA_INTERESTADUAL", 1, true, false, 2);
        private readonly Numerico _valorParcela = new Numerico("VALOR_PARCELA_IMPORTADA_EXTERIOR", 1, true, false, 2);
        private readonly Numerico _conteudoImportacaoFci = new Numerico("CONTEUDO_IMPORTACAO_CI", 1, true, false, 2);

        public Registro5020(IStoreFci storeFci) : base("5020")
        {
            _storeFci = storeFci;
            // AddField order fixes the column order of every 5020 line, so reordering these calls
            // reorders the output columns.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_nomeMercadoria);
            AddField(_ncm);
            AddField(_codigoMercadoria);
            AddField(_gtin);
            AddField(_unidade);
            AddField(_valorSaida);
            AddField(_valorParcela);
            AddField(_conteudoImportacaoFci);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Sorting by Id makes the line order independent of the collection's order; an empty
            // Items list writes no 5020 lines and goes straight to the children.
            foreach (var item in _storeFci.ArquivoFci.Items.OrderBy(v=>v.Id))
            {
                // SetItem assigns all eight fields, so no value from the previous item carries
                // over into this line.
                SetItem(item);
                AppendLine(stringBuilder);
            }

            foreach (IRegistro registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        private void SetItem(ArquivoFciItem item)
        {
            _nomeMercadoria.Value = item.DescricaoItem;
            // Only the NCM is passed through NoSimbols before it goes into the 8-digit numeric
            // field; the other values are copied as they are.
            _ncm.Value = item.CodigoNcm.NoSimbols();
            _codigoMercadoria.Value = item.CodigoMercadoria;
            _gtin.Value = item.CodigoGtin;
            _unidade.Value = item.Unidade;
            _valorSaida.Value = item.ValorSaidaInterestadual;
            _valorParcela.Value = item.ValorParcelaImportada;
            _conteudoImportacaoFci.Value = item.ConteudoImportacao;
        }
    }
}
