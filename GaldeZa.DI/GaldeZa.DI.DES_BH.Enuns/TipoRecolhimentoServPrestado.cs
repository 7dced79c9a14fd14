/*
 * Supplies the two fixed rows of the TipoRecolhimentoServPrestado lookup table, keyed by
 * TipoRecolhimentoServPrestadoEnum. When OnBeforeLoadValues fires, Remove is called on every
 * stored row that DBGaldeZa.GetAll returns for this type. InicialValues then becomes the two pairs
 * RetidoNaFonte and Proprio.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_BH.Enuns;

namespace GaldeZa.DI.DES_BH.Enuns
{
    public class TipoRecolhimentoServPrestado : TableAdapterDomain<TipoRecolhimentoServPrestadoEnum>
    {
        public TipoRecolhimentoServPrestado()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoRecolhimentoServPrestado_OnBeforeLoadValues;
        }

        void TipoRecolhimentoServPrestado_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            List<TipoRecolhimentoServPrestado> TipoRecolhimentoServPrestado = DBGaldeZa.GetAll<TipoRecolhimentoServPrestado>();

            if (TipoRecolhimentoServPrestado.Any())
            {
                TipoRecolhimentoServPrestado.ForEach(c => c.Remove());
            }

            // Only two entries are listed, so any further enum member has no row until it is added
            // to this list.
            InicialValues = new List<TableAdapter>()
            {
                new TipoRecolhimentoServPrestado() { ID = TipoRecolhimentoServPrestadoEnum.RetidoNaFonte, Description = "Retido Na Fonte" }  
              , new TipoRecolhimentoServPrestado() { ID = TipoRecolhimentoServPrestadoEnum.Proprio     , Description = "Próprio"        }        
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoRecolhimentoServPrestado";
        }
    }
}
