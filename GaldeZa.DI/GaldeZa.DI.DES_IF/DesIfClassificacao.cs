/*
 * Declares a domain table named DesIfClassificacaoEnum whose rows pair each DesIfClassificacaoEnum
 * member with a Portuguese description. The constructor hooks a handler that supplies those six
 * rows as initial values when the base loads values.
 */
using System.Collections.Generic;
using GaldeZa.Dominio.DB;
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfClassificacao : TableAdapterDomain<DesIfClassificacaoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "DesIfClassificacaoEnum";
        }

        public DesIfClassificacao() : base(Definition.TableName)
        {
            // Subscribed in the constructor, so every instance supplies the seed rows before the
            // base class loads its values.
            OnBeforeLoadValues += DesIfClassificacaoEnum_OnBeforeLoadValues;
        }

        private void DesIfClassificacaoEnum_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Replaces InicialValues with one row per listed enum member; each ID is the enum
            // value itself and Description is its caption.
            InicialValues = new List<TableAdapter>
            {
                new DesIfClassificacao() { ID = DesIfClassificacaoEnum.ValorCreditoMensal, Description = "Valor Total dos Lançamentos a Crédito" },
                new DesIfClassificacao() { ID = DesIfClassificacaoEnum.ValorDebitoMensal, Description = "Valor Total dos Lançamentos a Débito" },
                new DesIfClassificacao() { ID = DesIfClassificacaoEnum.ValorReceitaTributavel, Description = "Valor da Receita Tributável pelo ISSQN" },
                new DesIfClassificacao() { ID = DesIfClassificacaoEnum.ValorDeducao, Description = "Valor Total de Deduções Legais" },
                new DesIfClassificacao() { ID = DesIfClassificacaoEnum.ValorBaseCalculo, Description = "Valor da Base de Cálculo do ISSQN" },
                new DesIfClassificacao() { ID = DesIfClassificacaoEnum.ValorIncentivoFiscal, Description = "Valor do Incentivo Fiscal" }
            };
        }
    }
}
