/*
 * Defines the OrigemCorrecaoDeApontamento domain table over OrigemCorrecaoDeApontamentoEnum with
 * eight fixed entries. Each entry says which Bloco K register pair or single register a correction
 * refers to. The setup mirrors IndicadorEstoque: the constructor subscribes to the base
 * OnBeforeLoadValues event, and the handler assigns a freshly built list to InicialValues. The
 * table name passed to the base comes from Definition.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class OrigemCorrecaoDeApontamento : TableAdapterDomain<OrigemCorrecaoDeApontamentoEnum>
    {
        #region Constructors

        public OrigemCorrecaoDeApontamento()
            : base(Definition.TableName)
        {
            // Subscribes once per instance. The entry objects built in the handler each subscribe
            // their own handler too, but raising the event on one instance runs only that
            // instance's handler.
            base.OnBeforeLoadValues += OrigemCorrecaoDeApontamento_OnBeforeLoadValues;
        }

        void OrigemCorrecaoDeApontamento_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Entries run K230/K235, K250/K255, K210/K215, K260/K265, then K291, K292, K301 and
            // K302. Each ID comes from an enum member, not from the entry's position in the list.
            base.InicialValues = new List<TableAdapter>()
            { 
				new OrigemCorrecaoDeApontamento { ID = OrigemCorrecaoDeApontamentoEnum.CorrecaoDeApontamentoK230K235,
                                       Description = "correção de apontamento de produção e/ou consumo relativo aos Registros K230/K235" },
				new OrigemCorrecaoDeApontamento { ID = OrigemCorrecaoDeApontamentoEnum.CorrecaoDeApontamentoK250K255,
                                       Description = "correção de apontamento de produção e/ou consumo relativo aos Registros K250/K255" },
				new OrigemCorrecaoDeApontamento { ID = OrigemCorrecaoDeApontamentoEnum.CorrecaoDeApontamentoK210K215,
                                       Description = "correção de apontamento de desmontagem e/ou consumo relativo aos Registros K210/K215" },
				new OrigemCorrecaoDeApontamento { ID = OrigemCorrecaoDeApontamentoEnum.CorrecaoDeApontamentoK260K265,
                                       Description = "correção de apontamento de reprocessamento/reparo e/ou consumo relativo aos Registros K260/K265" },
				new OrigemCorrecaoDeApontamento { ID = OrigemCorrecaoDeApontamentoEnum.CorrecaoDeApontamentoK291,
                                       Description = "correção de apontamento de produção relativo ao Registro K291" },
				new OrigemCorrecaoDeApontamento { ID = OrigemCorrecaoDeApontamentoEnum.CorrecaoDeApontamentoK292,
                                       Description = "correção de apontamento de consumo relativo ao Registro K292" },
				new OrigemCorrecaoDeApontamento { ID = OrigemCorrecaoDeApontamentoEnum.CorrecaoDeApontamentoK301,
                                       Description = "correção de apontamento de produção relativo ao Registro K301" },
				new OrigemCorrecaoDeApontamento { ID = OrigemCorrecaoDeApontamentoEnum.CorrecaoDeApontamentoK302,
                                       Description = "correção de apontamento de consumo relativo ao Registro K302" },
            };
        }
        #endregion

        #region Infra
        public struct Definition
        {
            public static readonly String TableName = "OrigemCorrecaoDeApontamentoEnum";
        }


        #endregion

    }


}
