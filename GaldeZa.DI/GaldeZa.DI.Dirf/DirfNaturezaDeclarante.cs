/*
 * Supplies six enum-keyed entries with descriptions for the table named in Definition, through the
 * TableAdapterDomain base. The constructor subscribes a handler to the inherited
 * OnBeforeLoadValues event. Whenever the base raises that event, the handler replaces
 * InicialValues with six entries, each pairing a DirfNaturezaDeclaranteEnum member with a
 * Portuguese description.
 */
using System.Collections.Generic;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.Data;
using Obberel.Core;
using System.Windows.Forms;
using GaldeZa.DI.LicencaAcesso;
using GaldeZa.DI.Dirf;

namespace GaldeZa.DI.Dirf
{
    /// <summary>
    /// Classe para controlar do Tipo de Entidade do Dirf
    /// </summary>
    public class DirfNaturezaDeclarante : TableAdapterDomain<DirfNaturezaDeclaranteEnum>
    {
        #region Construtores
        public DirfNaturezaDeclarante() : base(Definition.TableName)
        {
            // Every instance subscribes its own handler, including the six entries built inside
            // the handler, since they also run this constructor.
            OnBeforeLoadValues += DirfNaturezaDeclarante_OnBeforeLoadValues;
        }


        #region Methodos Privados

        private void DirfNaturezaDeclarante_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigning a new list replaces whatever InicialValues held, so a repeated event
            // rebuilds the same six entries instead of appending duplicates.
            InicialValues = new List<TableAdapter>()
            {
                new DirfNaturezaDeclarante()
                {
                    // ID takes the enum member and Description takes its display text, and both
                    // are set by object initializers after construction.
                    ID = DirfNaturezaDeclaranteEnum.Pessoajuridica,
                    Description = "Pessoa jurídica de direito privado"
                },
                new DirfNaturezaDeclarante()
                {
                    ID = DirfNaturezaDeclaranteEnum.AdministracaoPublicaFederal,
                    Description = "Órgãos, autarquias e fundações da administração pública federal."
                },
                new DirfNaturezaDeclarante()
                {
                    ID = DirfNaturezaDeclaranteEnum.AdministracaoDistritoFederal,
                    Description = "Órgãos, autarquias e fundações da administração pública estadual, municipal ou do Distrito Federal"
                },
                new DirfNaturezaDeclarante()
                {
                    ID = DirfNaturezaDeclaranteEnum.EconomiaMistaFederal,
                    Description = "Empresa pública ou sociedade de economia mista federal."
                },
                new DirfNaturezaDeclarante()
                {
                    ID = DirfNaturezaDeclaranteEnum.EconomiaMistaDistritoFederal,
                    Description = "Empresa pública ou sociedade de economia mista estadual, municipal ou do Distrito Federal"
                },
                new DirfNaturezaDeclarante()
                {
                    ID = DirfNaturezaDeclaranteEnum.NaturezaJuridica,
                    Description = "Entidade com alteração de natureza jurídica (uso restrito)."
                }
                
            };
        }

        #endregion
        #endregion

        #region Definição da Tabela

        public struct Definition
        {
            /// <summary>
            /// The table name ends in Enum, unlike the class name, and the base receives this exact
            /// string.
            /// </summary>
            public static readonly string TableName = "DirfNaturezaDeclaranteEnum";
        }
        #endregion


    }
}
