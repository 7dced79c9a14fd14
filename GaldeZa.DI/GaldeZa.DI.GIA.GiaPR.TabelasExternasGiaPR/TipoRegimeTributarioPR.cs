/*
 * Domain table named by Definition.TableName that gives a description to each
 * TipoRegimeTributarioEnumPR value. The seed rows are assigned to InicialValues when the base
 * class raises OnBeforeLoadValues.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.GIA.GiaPR.TabelasExternasGiaPR
{
    public class TipoRegimeTributarioPR : TableAdapterDomain<TipoRegimeTributarioEnumPR>
    {
        public TipoRegimeTributarioPR() : base(Definition.TableName)
        {
            this.OnBeforeLoadValues += this.TipoRegimeTributarioPR_OnBeforeLoadValues;
        }

        private void TipoRegimeTributarioPR_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Each seed row is a new instance of this class, whose constructor subscribes its own
            // handler as well. The list holds two rows: Outros, and the microenterprise and
            // small-business regime.
            InicialValues = new List<TableAdapter> {
                     new TipoRegimeTributarioPR() { ID=TipoRegimeTributarioEnumPR.Outros,Description="Outros"},
                     new TipoRegimeTributarioPR() { ID=TipoRegimeTributarioEnumPR.MicroempresaseEmpresasdePequenoPorte,Description="Microempresas e Empresas de Pequeno Porte"}
            };
        }
        public struct Definition
        {
            public static readonly string TableName = "TipoRegimeTributarioPR";
        }
    }
}
