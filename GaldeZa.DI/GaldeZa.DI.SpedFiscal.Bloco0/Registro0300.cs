/*
 * Writes one asset line for every entry of the store's CiapBens list, each followed right away by
 * its child records. The children receive the asset ID as their only key. The two-argument Append
 * stores the establishment and runs the general Append. The asset list is not filtered by
 * establishment, so every establishment gets the same asset lines. The field objects are shared
 * and overwritten for each asset.
 */
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal.BlocoGImport;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0300 : Registro, IRegistroEstabelecimento
    {
        private readonly IFiscalStore _fiscalStore;
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Child records written after each asset line, in list order. They are also registered
        /// with the base through AddRecords.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registroMovimentos;

        private readonly Alpha _codigoItem = new Alpha("COD_IND_BEM", 60, false, false);
        private readonly Alpha _tipoMercadoria = new Alpha("IDENT_MERC", 1, false, false);
        private readonly Alpha _descricaoItem = new Alpha("DESCR_ITEM", 255, false, false);
        private readonly Alpha _codCadastroBem = new Alpha("COD_PRNC", 60, false, false);
        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 60, false, false);
        private readonly Numerico _totalParcelas = new Numerico("NR_PARC", 3, true, false, 0);

        public Registro0300(IFiscalStore fiscalStore, List<IRegistroMovimentoFilho> registroMovimentos) : base("0300")
        {
            _fiscalStore = fiscalStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            AddRecords(registroMovimentos.ToList<IRegistro>());
        }

        private void AddFields()
        {
            AddField<Alpha>(_codigoItem);
            AddField<Alpha>(_tipoMercadoria);
            AddField<Alpha>(_descricaoItem);
            AddField<Alpha>(_codCadastroBem);
            AddField<Alpha>(_contaAnalitica);
            AddField<Numerico>(_totalParcelas);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // All output comes from the asset list; the key argument is not read here.
            AppendCiap(stringBuilder);
        }

        private void AppendCiap(IStringBuilder stringBuilder)
        {
            foreach (var ciapBem in _fiscalStore.CiapBens)
            {
                _codigoItem.Value = ciapBem.CodBem;
                _tipoMercadoria.Value = ciapBem.TipoBem;
                _descricaoItem.Value = ciapBem.DescricaoBem;
                _codCadastroBem.Value = ciapBem.CodigoBemPrincipal;
                _contaAnalitica.Value = ciapBem.Account;
                // The installment count defaults to 48 when the asset's own count is zero or
                // negative. Example: 0 gives 48, 36 gives 36.
                var parcelasFisco = 48;
                if (ciapBem.NumeroParcelasFisco > 0)
                {
                    parcelasFisco = ciapBem.NumeroParcelasFisco;
                }
                _totalParcelas.Value = parcelasFisco;
                AppendLine(stringBuilder);

                // The asset ID is the only key the children get. Registro0305 converts the first
                // key back to an int to find the same asset.
                foreach (var registroMovimento in _registroMovimentos)
                {
                    registroMovimento.Append(stringBuilder, ciapBem.ID);
                }
            }
        }

        /// <summary>
        /// Entry point for the establishment: stores it, then runs the general Append with no key.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        private void SetItem(BlocoGItem itens)
        {
            _codigoItem.Value = itens.CodigoItem;
            _tipoMercadoria.Value = itens.TipoMercadoria;
            _descricaoItem.Value = itens.NomeItem;
            _codCadastroBem.Value = itens.CodigoBemPrincipal;
            _contaAnalitica.Value = itens.ContaContabil;
            _totalParcelas.Value = itens.NumeroParcelas;
        }
    }
}
