/*
 * Supplies the fixed list of industrial classification values for the ClassificacaoIndustrial
 * domain table. The constructor hands the base class the table name and subscribes a handler to
 * OnBeforeLoadValues. When the base raises that event, the handler fills InicialValues with eleven
 * pairs of enum ID and description, the only data this class defines.
 */
using System.Collections.Generic;
using Obberel.DI;
using GaldeZa.Tipos;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Entidades
{
    public class ClassificacaoIndustrial : TableAdapterDomain<ClassificacaoIndustrialEnum>
    {
        /// <summary>
        /// Subscribing here ties the handler to every instance, including the ones the handler
        /// itself creates as list items.
        /// </summary>
        public ClassificacaoIndustrial() : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += new TableAdapterEventHandler(ClassificacaoIndustrial_OnBeforeLoadValues);
        }

        #region Definição da Tabela

        /// <summary>
        /// Hides the base Definition with new, so that Definition.TableName inside this class
        /// resolves to this table's name.
        /// </summary>
        public new struct Definition
        {
            public static readonly string TableName = "ClassificacaoIndustrial";
        }

        #endregion

        /// <summary>
        /// Each call builds a new list and assigns it, replacing whatever InicialValues held
        /// before; the entries keep the order written here.
        /// </summary>
        private void ClassificacaoIndustrial_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new System.Collections.Generic.List<Obberel.DI.TableAdapter>
            {
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.NaoInformado, Description = "Não Informado" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.IndustrialTransformacao, Description = "Industrial - Transformação" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.IndustrialBeneficiamento, Description = "Industrial - Beneficiamento" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.IndustrialMontagem, Description = "Industrial - Montagem" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.IndustrialAcondicionamento, Description = "Industrial - Acondicionamento ou Reacondicionamento" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.IndustrialRenovacao, Description = "Industrial - Renovação ou Recondicionamento" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.EquiparadoIndustriacalOpcao, Description = "Equiparado a industrial - Por opção" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.EquiparadoIndustriacalImportacaoDireta, Description = "Equiparado a industrial - Importação Direta" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.EquiparadoIndustriacalLei, Description = "Equiparado a industrial - Por lei específica" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.EquiparadoIndustriacalNEnquadrado5_6_7, Description = "Equiparado a industrial - Não enquadrado nos códigos 05, 06 ou 07" },
                new ClassificacaoIndustrial{ ID = ClassificacaoIndustrialEnum.Outros, Description = "Outros" }
            };
        }
    }
}
