/*
 * Defines a lookup domain of DCTF situations keyed by SituacaoDctfEnum, and passes that enum's
 * name to the base class as the table name. The constructor hooks the base class's before-load
 * event. The event handler supplies a fixed list of seven enum values, each with its display
 * description, as the initial values.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DCTF.Settings
{
    public class SituacaoDctf : TableAdapterDomain<SituacaoDctfEnum>
    {
        public struct Definiton
        {
            /// <summary>
            /// Handed to the base constructor as the table name, and spelled exactly like the enum
            /// type.
            /// </summary>
            public static readonly string TableName = "SituacaoDctfEnum";
        }

        #region Inicialização

        /// <summary>
        /// Inicializa uma nova instância do <see cref="SituacaoDctf"/>.
        /// </summary>
        public SituacaoDctf() : base(Definiton.TableName)
        {
            // With this subscription the seed list is built only when the base class raises
            // OnBeforeLoadValues, not during construction, and it is rebuilt each time that event
            // fires.
            OnBeforeLoadValues += SituacaoDcft_OnBeforeLoadValues;
        }

        /// <summary>
        /// Define os valores iniciais
        /// </summary>
        /// <param name="sender">Instância do objeto que disparou o evento.</param>
        /// <param name="e">Lista com todos parâmetros da <see cref="TableAdapter"/> carregado.</param>
        private void SituacaoDcft_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigns a new list on each call and replaces any earlier InicialValues. Each entry
            // is created with this same constructor, so each entry also subscribes its own
            // handler.
            InicialValues = new List<TableAdapter>()
            {
                new SituacaoDctf() {ID = SituacaoDctfEnum.Normal, Description = @"Normal" },
                new SituacaoDctf() {ID = SituacaoDctfEnum.Extincao, Description = @"Extinção" },
                new SituacaoDctf() {ID = SituacaoDctfEnum.Fusao, Description = @"Fusão" },
                new SituacaoDctf() {ID = SituacaoDctfEnum.IncorporacaoIncorporada, Description = @"Incorporação/Incorporada" },
                new SituacaoDctf() {ID = SituacaoDctfEnum.IncorporacaoIncorporadora, Description = @"Incorporação/Incorporadora" },
                new SituacaoDctf() {ID = SituacaoDctfEnum.CisaoTotal, Description = @"Cisão Total" },
                new SituacaoDctf() {ID = SituacaoDctfEnum.CisaoParcial, Description = @"Cisão Parcial" }
            };
        }

        #endregion
    }
}
