/*
 * Writes 0221 lines for items whose TipoItem is 0, through the three-argument Append. When the
 * establishment flag is on and linked commercial structure entries exist, it writes one line per
 * entry; otherwise it writes a single line for the item itself. The params overload writes
 * nothing. Both paths fill the two fields through SetItem before each AppendLine.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    /// <summary>
    /// Descrição: Detalhamento de item de produção comercializado que compõe a estrutura do produto
    /// </summary>
    internal class Registro0221 : Registro, IRegistroItem
    {
        private readonly IFiscalStore _storeFiscal;
        private Estabelecimento _estabelecimento;
        private readonly Alpha _codItemAtomico = new Alpha("COD_ITEM_ATÕMICO", 60, false, false);
        private readonly Numerico _qtdContidade = new Numerico("QTD_CONTIDA", 18, false, false, 6);

        public Registro0221(IFiscalStore storeFiscal) : base("0221")
        {
            _storeFiscal = storeFiscal;
            AddFields();
        }

        private void AddFields()
        {
            AddFieldsLayout1();
        }

        private void AddFieldsLayout1()
        {
            AddField(_codItemAtomico);
            AddField(_qtdContidade);
        }

        /// <summary>
        /// Child entries use QtdUnidadeEstrutura as given, even when it is zero. The item's own
        /// line uses QtdUnidade with zero replaced by one, so 0 becomes 1 and 12 stays 12.
        /// </summary>
        private void SetItem(ItemComercializadoEstrutura item, bool itemFilho = false)
        {
            var quantidade = itemFilho ?
                item.QtdUnidadeEstrutura :
                item.QtdUnidade == decimal.Zero ? decimal.One : item.QtdUnidade;


            _codItemAtomico.Value = item.Codigo;
            _qtdContidade.Value = quantidade;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento, Item item)
        {
            if (item.TipoItem != 0)
            {
                return;
            }

            // Entries are matched by comparing item.ItemCode with CodigoItemPai, while the lines
            // written use either the entries' own codes or item.Codigo.
            var itensComerciais = _storeFiscal.ItensComercializadosEstrutura.Where(c => c.CodigoItemPai == item.ItemCode).ToList();

            if (estabelecimento.Gerar0221DosItensComercializadosQueCompoemEstruturaDoProduto
                && itensComerciais.Any())
            {
                AppendItensComerciais(itensComerciais, stringBuilder);
            }
            else
            {
                // Without the flag, or with no matching entries, the item is wrapped as a
                // structure entry carrying its own Codigo and QtdUnidade, so it goes through the
                // same SetItem path as a parent line.
                var ItemComercializadoEstrutura = new ItemComercializadoEstrutura
                {
                    Codigo = item.Codigo,
                    QtdUnidade = item.QtdUnidade
                };

                AdicionaItemPai(ItemComercializadoEstrutura, stringBuilder);
            }
        }

        private void AppendItensComerciais(System.Collections.Generic.IEnumerable<ItemComercializadoEstrutura> itensComerciais, IStringBuilder stringBuilder)
        {
            foreach (var item in itensComerciais)
            {
                SetItem(item, itemFilho: true);
                AppendLine(stringBuilder);
            }
        }

        private void AdicionaItemPai(ItemComercializadoEstrutura item, IStringBuilder stringBuilder)
        {
            SetItem(item);
            AppendLine(stringBuilder);
        }
    }
}
