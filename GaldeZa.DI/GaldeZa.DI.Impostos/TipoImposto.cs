/*
 * Defines the TipoImposto lookup table, a TableAdapterDomain keyed by TipoImpostoEnum whose rows
 * pair each listed tax-type enum member with a Portuguese display label. The parameterless
 * constructor names the table through Definition.TableName, turns on InicialValue and attaches
 * TaxType_OnBeforeLoadValues. Whenever the base raises OnBeforeLoadValues, that handler builds the
 * InicialValues list of seed rows, from None through the later tax kinds. A second constructor
 * builds a new instance and copies an existing one into it.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.DI.Documentos.Settings;
using GaldeZa.DI.Geral;
using GaldeZa.DI.Geral.Base;
using GaldeZa.DI.Geral.Settings;
using GaldeZa.DI.Geral.Startups;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PontosControle;
using GaldeZa.DI.Terceiros.Settings;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Impostos
{
    /// <summary>
    /// Domain table whose ID is typed as TipoImpostoEnum rather than a bare integer, so each seed
    /// row below is created from an enum member.
    /// </summary>
    public class TipoImposto : TableAdapterDomain<TipoImpostoEnum>
    {
        /// <summary>
        /// The table name comes from Definition.TableName, so the string is kept in one place and
        /// shared with any caller that reads it.
        /// </summary>
        public TipoImposto() : base(Definition.TableName)
        {
            // InicialValue is set before the handler is attached. Both belong to the base class's
            // initial-value loading, and in this class the values themselves come only from
            // TaxType_OnBeforeLoadValues.
            InicialValue = true;
            OnBeforeLoadValues += TaxType_OnBeforeLoadValues;
        }

        /// <summary>
        /// Each time this runs it assigns a brand-new list, so InicialValues never keeps entries
        /// from a previous run. Every element is built with the parameterless constructor, so each
        /// seed object also sets its own InicialValue and attaches its own handler. Only ID and
        /// Description are filled in on the seed objects.
        /// </summary>
        private void TaxType_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // One entry per listed enum member, starting with None labelled "Não definido". A
            // TipoImpostoEnum member without a line here is not among the seed rows, so a new
            // member needs a matching entry with its label. The list keeps its written order and
            // is not sorted by enum value. Descriptions are display text only, so a label can be
            // reworded without touching the ID it belongs to.
            InicialValues = new List<TableAdapter>()
            {
                new TipoImposto{ ID = TipoImpostoEnum.None, Description = "Não definido" },
                new TipoImposto{ ID = TipoImpostoEnum.Icms, Description = "ICMS" },
                new TipoImposto{ ID = TipoImpostoEnum.IcmsSt, Description = "ICMS ST" },
                new TipoImposto{ ID = TipoImpostoEnum.Pis, Description = "PIS" },
                new TipoImposto{ ID = TipoImpostoEnum.PisSt, Description = "PIS ST" },
                new TipoImposto{ ID = TipoImpostoEnum.Cofins, Description = "COFINS" },
                new TipoImposto{ ID = TipoImpostoEnum.CofinsSt, Description = "COFINS ST" },
                new TipoImposto{ ID = TipoImpostoEnum.II, Description = "Imposto de Importação" },
                new TipoImposto{ ID = TipoImpostoEnum.IPI, Description = "IPI" },
                new TipoImposto{ ID = TipoImpostoEnum.Iss, Description = "ISS" },
                new TipoImposto{ ID = TipoImpostoEnum.Ir, Description = "IR" },
                new TipoImposto{ ID = TipoImpostoEnum.Inss, Description = "INSS" },
                new TipoImposto{ ID = TipoImpostoEnum.Csll, Description = "CSLL" },
                new TipoImposto{ ID = TipoImpostoEnum.Fethab, Description = "FETHAB" },
                new TipoImposto{ ID = TipoImpostoEnum.Facs, Description = "FACS" },
                new TipoImposto{ ID = TipoImpostoEnum.Fabov, Description = "FABOV" },
                new TipoImposto{ ID = TipoImpostoEnum.IcmsDifAliquota, Description = "ICMS Diferencial de Alíquota" },
                new TipoImposto{ ID = TipoImpostoEnum.IcmsStAnt, Description = "ICMSST Antecipado" },
                new TipoImposto{ ID = TipoImpostoEnum.Simples, Description = "Simples" },
                new TipoImposto{ ID = TipoImpostoEnum.DifalEC8715, Description = "Difal - Origem/Destino EC 87/15" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSCreditoEstimulo, Description = "ICMS Crédito Estimulo" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSFCombatePobreza, Description = "ICMS FCP" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSFCombatePobrezaSt, Description = "ICMS-ST FCP" },
                new TipoImposto{ ID = TipoImpostoEnum.FTI, Description = "FTI" },
                new TipoImposto{ ID = TipoImpostoEnum.UEAFaturamento, Description = "UEA - Faturamento" },
                new TipoImposto{ ID = TipoImpostoEnum.UEACreditoEstimulo, Description = "UEA - Estimulo" },
                new TipoImposto{ ID = TipoImpostoEnum.FMPES, Description = "FMPES - Estimulo" },
                new TipoImposto{ ID = TipoImpostoEnum.RessarcimentoICMS, Description = "Ressarcimento ICMS" },
                new TipoImposto{ ID = TipoImpostoEnum.RessarcimentoICMSST, Description = "Ressarcimento ICMS-ST" },
                new TipoImposto{ ID = TipoImpostoEnum.IcmsDifAliquotaCredito, Description = "ICMS Diferencial de Alíquota Crédito" },
                new TipoImposto{ ID = TipoImpostoEnum.IcmsDifAliquotaDebito, Description = "ICMS Diferencial de Alíquota Débito" },
                new TipoImposto { ID = TipoImpostoEnum.IcmsEfetivo, Description = "ICMS Efetivo"},
                new TipoImposto { ID = TipoImpostoEnum.IcmsOutrasUfs, Description = "ICMS Outras UFs"},
                new TipoImposto {ID = TipoImpostoEnum.ICMSCreditoPresumido, Description = "ICMS Credito Presumido"},
                new TipoImposto {ID = TipoImpostoEnum.ICMSEstornoCreditoPresumido, Description = "ICMS Estorno Crédito Presumido"},
                new TipoImposto {ID = TipoImpostoEnum.ICMSEstornoDebitoPresumido, Description = "ICMS Estorno Débito Presumido"},
                new TipoImposto {ID = TipoImpostoEnum.ICMSCreditoCompensarPresumido, Description = "ICMS Credito Compensar Presumido"},
                new TipoImposto { ID = TipoImpostoEnum.ICMSStDestacado, Description = "ICMS ST Destacado" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSOutras, Description = "ICMS Outras"},
                new TipoImposto{ ID = TipoImpostoEnum.ICMSIsentas, Description = "ICMS Isentas" },
                new TipoImposto{ ID = TipoImpostoEnum.OutrosImpostos, Description = "Outros Impostos" },
                new TipoImposto{ ID = TipoImpostoEnum.SENAR, Description = "SENAR" },
                new TipoImposto{ ID = TipoImpostoEnum.GILRAT, Description = "GILRAT" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSEstornoDebitoCompensarPresumido, Description = "ICMS Estorno Debito Compensar Presumido" },
   new TipoImposto{ ID = TipoImpostoEnum.ICMSAdicionalFCP, Description = "ICMS Adicional FCP" },
                new TipoImposto{ ID = TipoImpostoEnum.AdicionalFECOPDeducao, Description = "Adicional FECOP Dedução" },
                new TipoImposto{ ID = TipoImpostoEnum.AdicionalFECOPDebitoEspecial, Description = "Adicional FECOP Débito Especial" },
    new TipoImposto{ ID = TipoImpostoEnum.ICMSEstornoCreditoDFLei5005, Description = "DF Lei 5005 - ICMS Estorno Crédito" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSEstornoDebitoDFLei5005, Description = "DF Lei 5005 - ICMS Estorno Débito" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSOutroDebitoDFLei5005V1, Description = "DF Lei 5005 - ICMS Outro Débito - V1" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSOutroDebitoDFLei5005V2, Description = "DF Lei 5005 - ICMS Outro Débito - V2" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSOutroDebitoDFLei5005V3, Description = "DF Lei 5005 - ICMS Outro Débito - V3" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSOutroDebitoDFLei5005V4, Description = "DF Lei 5005 - ICMS Outro Débito - V4" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSOutroDebitoDFLei5005V5, Description = "DF Lei 5005 - ICMS Outro Débito - V5" },
                new TipoImposto { ID = TipoImpostoEnum.IcmsDifAliquotaDevolucao, Description = "ICMS Diferencial de Alíquota Devolução"},
                new TipoImposto{ ID = TipoImpostoEnum.FUST, Description = "FUST" },
                new TipoImposto{ ID = TipoImpostoEnum.FUNTTEL, Description = "FUNTTEL" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSAntecipado, Description = "ICMS Antecipado" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSDeducaoLei38455, Description = "ICMS Dedução Lei 38.455" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSEstornoLei38455, Description = "ICMS Estorno Lei 38.455" },
                new TipoImposto{ ID = TipoImpostoEnum.CreditoCIAP, Description = "Crédito CIAP" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSSTRegimeEspecial, Description = "ICMS ST Regime Especial" },
                new TipoImposto{ ID = TipoImpostoEnum.ICMSIncentivado, Description = "ICMS Incentivado" },
                new TipoImposto {ID = TipoImpostoEnum.ICMSCreditoOutorgado, Description = "ICMS Credito Outorgado" },
                new TipoImposto { ID = TipoImpostoEnum.ICMSCreditoOutorgadoProGoias, Description = "ICMS Credito Outorgado Pro Goias" },
                new TipoImposto { ID = TipoImpostoEnum.ICMSProtegeProGoias, Description = "ICMS Protege Pro Goias" },
                new TipoImposto { ID = TipoImpostoEnum.DeducaoIncentivo, Description = "Dedução de Incentivo" },
                new TipoImposto {ID = TipoImpostoEnum.FUNDAP, Description = "FUNDAP" },
                new TipoImposto { ID = TipoImpostoEnum.ProtegeGO, Description = "Protege-GO" },
                new TipoImposto { ID = TipoImpostoEnum.IAGRO, Description = "IAGRO" },
                new TipoImposto {ID = TipoImpostoEnum.ICMSDiferido, Description = "ICMS Diferido" },
                new TipoImposto {ID = TipoImpostoEnum.CIDE, Description = "CIDE" },
                new TipoImposto {ID = TipoImpostoEnum.PISAdicional, Description = "PIS Adicional" },
                new TipoImposto {ID = TipoImpostoEnum.COFINSAdicional, Description = "COFINS Adicional" },
                new TipoImposto {ID = TipoImpostoEnum.IBSUF, Description = "IBSUF - Imposto sobre Bens e Serviços da União Federal" },
                new TipoImposto {ID = TipoImpostoEnum.IBSMUN, Description = "IBSMUN - Imposto sobre Bens e Serviços dos Municípios e Estados" },
                new TipoImposto {ID = TipoImpostoEnum.CBS, Description = "CBS - Contribuição sobre Bens e Serviços" },
                new TipoImposto {ID = TipoImpostoEnum.IS, Description = "IS - Imposto Seletivo" },
                  new TipoImposto {ID = TipoImpostoEnum.CreditoPresumidoPRODEPE, Description = "Crédito Presumido PRODEPE" },
                  new TipoImposto {ID = TipoImpostoEnum.CréditoPresumidoPRODEPEForadoNordeste, Description = "Crédito Presumido PRODEPE Fora do Nordeste" },
                  new TipoImposto {ID = TipoImpostoEnum.ICMSDIFALLocaldeEntrega, Description = "ICMS DIFAL – Local de Entrega" },
                  new TipoImposto {ID = TipoImpostoEnum.ICMSFCPLocaldeEntrega, Description = "ICMS FCP – Local de Entrega"},
                  new TipoImposto {ID = TipoImpostoEnum.EstornoCreditoOperacoesIncentivadas, Description = "Estorno de Crédito Operações Incentivadas"},
                  new TipoImposto {ID = TipoImpostoEnum.ICMSAntecipadoSaldoATransportar, Description = "ICMS Antecipado Saldo a Transportar"},
                  new TipoImposto {ID = TipoImpostoEnum.FCPStAntecipado, Description = "FCPST Antecipado"},
            };
        }

        /// <summary>
        /// Copy constructor: this() runs first, so the copy gets the same table name, InicialValue
        /// and event handler as a fresh instance before pTaxType is handed to
        /// CopyBy&lt;TipoImposto&gt;.
        /// </summary>
        public TipoImposto(TipoImposto pTaxType) : this() { CopyBy<TipoImposto>(pTaxType); }

        /// <summary>
        /// Holds the table name as a static readonly string, so the constructors and any outside
        /// caller use the same value.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Equals the class name; Imposto, by contrast, passes its table name to the base as a
            /// literal.
            /// </summary>
            public static readonly string TableName = "TipoImposto";
        }
    }
}
