/*
 * Defines the cancellation type domain table, keyed by TypeCancellationEnum and stored as
 * TypeCancellation. The handler attached in the constructor supplies the seed rows through
 * InicialValues just before values are loaded.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class TypeCancellation : TableAdapterDomain<TypeCancellationEnum>
    {
        public TypeCancellation() : base(Definition.TableName)
        {
            OnBeforeLoadValues += ProcessStatus_OnBeforeLoadValues;
        }

        private void ProcessStatus_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Five rows are supplied, one for each listed enum member, and None is labelled Não
            // Informado. The descriptions are Portuguese labels for the member names.
            InicialValues = new List<TableAdapter>
            {
                new TypeCancellation {ID = TypeCancellationEnum.None, Description = "Não Informado"},
                new TypeCancellation {ID = TypeCancellationEnum.NumerodaNota, Description = "Número da Nota"},
                new TypeCancellation
                    {ID = TypeCancellationEnum.NumerodaNotaCodigoCancelamento, Description = "Número da Nota Código Cancelamento"},
                new TypeCancellation
                    {ID = TypeCancellationEnum.NumerodaNotaCodigoMunicipioIbge, Description = "Número da Nota Código Município Ibge"},
                new TypeCancellation {ID = TypeCancellationEnum.Sequencia, Description = "Sequência"}
            };
        }

        public TypeCancellation(TypeCancellation pTypeCancellation) : this()
        {
            // Chaining to this() means the copy also attaches the load handler.
            CopyBy(pTypeCancellation);
        }

        public struct Definition
        {
            public static readonly string TableName = "TypeCancellation";
        }
    }
}
