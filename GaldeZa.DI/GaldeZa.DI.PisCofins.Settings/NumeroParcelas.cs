/*
 * Provides a fixed lookup table, named by Definition.TableName, that pairs each NumeroParcelasEnum
 * value with a Portuguese caption. The constructor passes the table name to the base class and
 * subscribes a handler that fills InicialValues with one row per listed value just before values
 * are loaded.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class NumeroParcelas : TableAdapterDomain<NumeroParcelasEnum>
    {
        /// <summary>
        /// These captions become each seeded row's Description, so changing a constant changes the
        /// text of its matching row.
        /// </summary>
        public const string None = "Não Definido";
        public const string Integral = "Integral (Mês de Aquisição)";
        public const string Doze = "12 Meses";
        public const string VinteQuatro = "24 Meses";
        public const string QuarentaOito = "48 Meses";
        public const string SeisMeses = "6 Meses (Embalagens de bebidas frias)";
        public const string Outra = "9 – Outra periodicidade definida em Lei.";

        public struct Definition
        {
            public static readonly string TableName = "NumeroParcelas";
        }

        public NumeroParcelas()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += NumeroParcelas_OnBeforeLoadValues;
        }

        /// <summary>
        /// Assigns a new list each time the event fires, so repeated loads rebuild the same seven
        /// rows instead of appending to earlier ones.
        /// </summary>
        private void NumeroParcelas_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter> {
                new NumeroParcelas { ID =  NumeroParcelasEnum.None, Description = None },
                new NumeroParcelas { ID =  NumeroParcelasEnum.Integral, Description = Integral },
                new NumeroParcelas { ID =  NumeroParcelasEnum.Doze, Description = Doze },
                new NumeroParcelas { ID =  NumeroParcelasEnum.VinteQuatro, Description = VinteQuatro },
                new NumeroParcelas { ID =  NumeroParcelasEnum.QuarentaOito, Description = QuarentaOito },
                new NumeroParcelas { ID =  NumeroParcelasEnum.SeisMeses, Description = SeisMeses },
                new NumeroParcelas { ID =  NumeroParcelasEnum.Outra, Description = Outra }
            };
        }
    }
}
