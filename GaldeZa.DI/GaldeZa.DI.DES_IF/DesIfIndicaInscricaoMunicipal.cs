/*
 * Defines a lookup domain for the two ways an institution can be identified, municipal
 * registration or internal code, each paired with a Portuguese description.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.DES_IF
{
    public class DesIfIndicaInscricaoMunicipal : TableAdapterDomain<DesIfIndicaInscricaoMunicipalEnum>
    {
        /// <summary>
        /// TableName is passed to the base constructor and ties this domain to that table name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesIfIndicaInscricaoMunicipalEnum";
        }

        public DesIfIndicaInscricaoMunicipal()
            : base(DesIfIndicaInscricaoMunicipal.Definition.TableName)
        {
            // Subscribing in the constructor gives every instance the fixed list whenever the base
            // raises OnBeforeLoadValues.
            this.OnBeforeLoadValues += DesIfdIndicaInscricaoMunicipal_OnBeforeLoadValues;
        }

        private void DesIfdIndicaInscricaoMunicipal_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigns a new list on each raise rather than appending, so repeated loads do not add
            // duplicate entries.
            this.InicialValues = new List<TableAdapter>
            {
                new DesIfIndicaInscricaoMunicipal { ID = DesIfIndicaInscricaoMunicipalEnum.InscricaoMunicipal, Description = "Inscrição Municipal" },
                new DesIfIndicaInscricaoMunicipal { ID = DesIfIndicaInscricaoMunicipalEnum.CodigointernodaInstituicao, Description = "Código interno da Instituição" }
            };
        }
    }
}
