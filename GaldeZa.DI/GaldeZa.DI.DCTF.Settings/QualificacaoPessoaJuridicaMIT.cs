/*
 * Supplies the fixed choices for the QualificacaoPessoaJuridicaMITEnum domain table, pairing
 * twelve enum members with their display texts. The constructor passes the table name to
 * TableAdapterDomain and subscribes a handler to OnBeforeLoadValues. Whenever that event fires,
 * the handler assigns a new twelve-entry list to InicialValues in place of any earlier one. The
 * descriptions are written inline rather than in Definition, so changing a label means editing the
 * list itself.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class QualificacaoPessoaJuridicaMIT : TableAdapterDomain<QualificacaoPessoaJuridicaMITEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "QualificacaoPessoaJuridicaMITEnum";
        }

        /// <summary>
        /// Each entry in the seeded list is itself built through this constructor, so every entry
        /// also subscribes its own handler on its own event.
        /// </summary>
        public QualificacaoPessoaJuridicaMIT()
            : base(Settings.QualificacaoPessoaJuridicaMIT.Definition.TableName)
        {
            this.OnBeforeLoadValues += QualificacaoPessoaJuridicaMIT_OnBeforeLoadValues;
        }

        void QualificacaoPessoaJuridicaMIT_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is rebuilt on every call, so its entries are new objects each time. The
            // comma after the last entry is allowed by C# collection initializers and adds no
            // element.
            base.InicialValues = new List<TableAdapter>() 
            {
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.PJGeral, Description = "PJ em Geral"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.AgenciaFomento, Description = "Agência de Fomento, Banco ou outra PJ de que trata o § 1° do art. 22 da Lei n° 8.212/1991"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.CooperativaCredito, Description = "Cooperativa de Crédito"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.SociedadeCorretoraSeguros, Description = "Sociedade Corretora de Seguros"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.SociedadeSeguradoraCapitalizacao, Description = "Sociedade Seguradora, de Capitalização ou Entidade Aberta de Previdência Complementar (com fins lucrativos)"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.EntidadeFechadaPrevidencia, Description = "Entidade Fechada de Previdência Complementar ou Entidade Aberta de Previdência Complementar (sem fins lucrativos)"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.SociedadeCooperativa, Description = "Sociedade Cooperativa"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.SociedadeCooperativaProducaoAgropecuaria, Description = "Sociedade Cooperativa de Produção Agropecuária ou de Consumo"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.AutarquiaFundaçãoPublica, Description = "Autarquia/Fundação Pública"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.EmpresaPublicaSociedadeEconomiaMista, Description = "Empresa Pública/Sociedade de Economia Mista/Demais PJ de que trata o inc. III, art. 34, Lei 10.833/2005"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.OrgãoPublicoAdministracaoDireta, Description = "Órgão Público da Administração Direta"},
                new QualificacaoPessoaJuridicaMIT(){ ID = QualificacaoPessoaJuridicaMITEnum.MaisUmaQualificacao, Description = "Mais de uma qualificação durante o mês"},
            };
        }
    }
}
