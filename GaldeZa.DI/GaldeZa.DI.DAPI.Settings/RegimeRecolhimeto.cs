/*
 * Enum-backed lookup of collection regimes, bound to the table named in Definition.TableName.
 * Before its values are loaded it supplies a fixed list of sixteen entries, one per listed
 * RegimeRecolhimetoEnum member, each with a display description.
 */
using Obberel.DI;

namespace GaldeZa.DI.DAPI.Settings
{
    public class RegimeRecolhimeto : TableAdapterDomain<RegimeRecolhimetoEnum>
    {
        public RegimeRecolhimeto() :
            base(Definition.TableName)
        {
            // The initial values come from this handler whenever the base raises
            // OnBeforeLoadValues, not from the constructor itself.
            this.OnBeforeLoadValues += RegimeRecolhimeto_OnBeforeLoadValues;
        }

        private void RegimeRecolhimeto_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each entry is itself a RegimeRecolhimeto, so constructing it also attaches that
            // instance's own handler; the assignment replaces any earlier InicialValues. An enum
            // member not listed here gets no entry or description.
            this.InicialValues = new System.Collections.Generic.List<TableAdapter>()
            { 
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.DebitoCredito,Description="Debito/Crédito"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.IsentoImune,Description="Isento ou Imune"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.MicroProdutor,Description="MicroProdutor (Pessoa Juridica)"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.ProdutorPequenoPorte,Description="Produtor de Pequeno Porte"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.MicroEmpresa,Description="Micro Empresa"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.MicroEmpresaIsncricaoColetiva,Description="Micro Empresa Inscrição Coletiva"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa1,Description="Empresa de Pequeno Porte - Faixa 1"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa2,Description="Empresa de Pequeno Porte - Faixa 2"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa3,Description="Empresa de Pequeno Porte - Faixa 3"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa4,Description="Empresa de Pequeno Porte - Faixa 4"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa5,Description="Empresa de Pequeno Porte - Faixa 5"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa6,Description="Empresa de Pequeno Porte - Faixa 6"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa7,Description="Empresa de Pequeno Porte - Faixa 7"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa8,Description="Empresa de Pequeno Porte - Faixa 8"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa9,Description="Empresa de Pequeno Porte - Faixa 9"},
                new RegimeRecolhimeto(){ID=RegimeRecolhimetoEnum.Faixa10,Description="Empresa de Pequeno Porte - Faixa 10"}
            };
        }

        /// <summary>
        /// Holds the table name passed to the base constructor, equal to the enum's type name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "RegimeRecolhimetoEnum";
        }
    }
}
