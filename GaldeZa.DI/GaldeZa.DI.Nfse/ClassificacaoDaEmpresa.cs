/*
 * Lookup domain over ClassificacaoDaEmpresaEnum, tied to the table named by Definition.TableName.
 * The rows are not stored in this class. When OnBeforeLoadValues fires, the handler supplies five
 * ID and description pairs through InicialValues.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class ClassificacaoDaEmpresa : TableAdapterDomain<ClassificacaoDaEmpresaEnum>
    {

        public ClassificacaoDaEmpresa() : base(Definition.TableName)
        {
            OnBeforeLoadValues += ProcessEnviroment_OnBeforeLoadValues;
        }

        /// <summary>
        /// Assigns a new list each time the event fires, so repeated loads start from the same five
        /// rows instead of adding to an earlier list. Each row is built with the parameterless
        /// constructor and so subscribes its own handler.
        /// </summary>
        private void ProcessEnviroment_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new ClassificacaoDaEmpresa
                {
                    ID = ClassificacaoDaEmpresaEnum.NaoInformada,
                    Description = "Não Informada"
                },
                new ClassificacaoDaEmpresa
                {
                    ID = ClassificacaoDaEmpresaEnum.MicroEmpresa,
                    Description = "Microempresa"
                },
                new ClassificacaoDaEmpresa
                {
                    ID = ClassificacaoDaEmpresaEnum.EmpresaDePequenoPorte,
                    Description = "Empresa de Pequeno Porte"
                },
                new ClassificacaoDaEmpresa
                {
                    ID = ClassificacaoDaEmpresaEnum.EmpresaDeMedioPorte,
                    Description = "Empresa de Médio Porte"
                },
                new ClassificacaoDaEmpresa
                {
                    ID = ClassificacaoDaEmpresaEnum.EmpresaDeGrandePorte,
                    Description = "Empresa de Grande Porte"
                }
            };
        }

        /// <summary>
        /// Calls this() first, so the event subscription exists before CopyBy fills in the values
        /// from the given instance.
        /// </summary>
        public ClassificacaoDaEmpresa(ClassificacaoDaEmpresa classificacaoDaEmpresa) : this()
        {
            CopyBy(classificacaoDaEmpresa);
        }

        public struct Definition
        {
            public static readonly string TableName = "ClassificacaoDaEmpresa";
        }
    }
}
