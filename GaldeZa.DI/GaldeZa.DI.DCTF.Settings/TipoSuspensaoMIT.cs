/*
 * Supplies two choices, administrative process and judicial process, for a TipoSuspensaoEnum
 * domain table stored under the name TipoDaSuspensaoMITEnum. The handler wired in the constructor
 * sets InicialValues to a new two-entry list whenever OnBeforeLoadValues fires.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class TipoDaSuspensao : TableAdapterDomain<TipoSuspensaoEnum>
    {
        public struct Definition
        {
            /// <summary>
            /// The table name differs from both the class name and the enum name, so any lookup by
            /// name must use this exact string.
            /// </summary>
            public static readonly string TableName = "TipoDaSuspensaoMITEnum";
            public static readonly string DescricaoProcessoAdmnistrativo = "Processo administrativo";
            public static readonly string DescricaoProcessoJudicial = "Processo Judicial";
        }

        public TipoDaSuspensao()
            : base(Settings.TipoDaSuspensao.Definition.TableName)
        {
            this.OnBeforeLoadValues += TipoDaSuspensao_OnBeforeLoadValues;
        }

        void TipoDaSuspensao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>() 
            {
                new TipoDaSuspensao(){ ID = TipoSuspensaoEnum.ProcessoAdministrativo, Description = Definition.DescricaoProcessoAdmnistrativo},
                new TipoDaSuspensao(){ ID = TipoSuspensaoEnum.ProcessoJudicial, Description = Definition.DescricaoProcessoJudicial}
            };
        }
    }
}
