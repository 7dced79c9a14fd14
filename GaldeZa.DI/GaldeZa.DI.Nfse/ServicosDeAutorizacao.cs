/*
 * Supplies a lookup table, keyed by ServicosDeAutorizacaoEnum, with thirteen rows from Fila00 to
 * Fila12, each described as "Fila NN". The default constructor hands the table name to
 * TableAdapterDomain and attaches a handler to OnBeforeLoadValues. The seed rows are therefore
 * built only when the base class raises that event, not at construction. The copy constructor runs
 * the default constructor first, so the copy gets the same handler, and then lets the base CopyBy
 * apply the source's values.
 */
using System.Collections.Generic;
using Obberel.DI;
using Obberel.DI.B1;
using SAPbobsCOM;

namespace GaldeZa.DI.Nfse
{
    public class ServicosDeAutorizacao : TableAdapterDomain<ServicosDeAutorizacaoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "ServicosDeAutorizacao"; //Nome sem prefixo e @
        }

        #region Constructors

        public ServicosDeAutorizacao() //Default Constructor
            : base(Definition.TableName)
        {
            //Events
            this.OnBeforeLoadValues += ProcessEnviroment_OnBeforeLoadValues;
        }

        /// <summary>
        /// Assigns a new list to InicialValues on every call, so raising the event twice still
        /// leaves one set of thirteen rows rather than a doubled one. The sender and event
        /// arguments are not read.
        /// </summary>
        private void ProcessEnviroment_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>()
            {
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila00, Description = "Fila 00"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila01, Description = "Fila 01"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila02, Description = "Fila 02"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila03, Description = "Fila 03"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila04, Description = "Fila 04"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila05, Description = "Fila 05"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila06, Description = "Fila 06"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila07, Description = "Fila 07"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila08, Description = "Fila 08"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila09, Description = "Fila 09"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila10, Description = "Fila 10"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila11, Description = "Fila 11"},
                new ServicosDeAutorizacao{ID = ServicosDeAutorizacaoEnum.Fila12, Description = "Fila 12"},
            };
        }
        /// <summary>
        /// Chaining to this() gives the copy its table name and seed handler before CopyBy runs.
        /// </summary>
        public ServicosDeAutorizacao(ServicosDeAutorizacao servicosDeAutorizacao)
            : this()
        {
            base.CopyBy(servicosDeAutorizacao);
        }

        #endregion
    }
}
