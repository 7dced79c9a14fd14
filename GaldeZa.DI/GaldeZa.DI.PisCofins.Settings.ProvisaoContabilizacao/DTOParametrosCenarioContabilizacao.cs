/*
 * Carries everything one PIS/COFINS posting scenario needs in a single object: the register lists
 * of the apuração, its setting, the SAP Business One DI API company connection, the posting type,
 * the scenario and the entity.
 */
using System.Collections.Generic;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class ParametrosCenarioContabilizacaoPISCOFINS
    {
        /// <summary>
        /// No property has an initialiser, so every list is null until a caller assigns it.
        /// </summary>
        public List<PisCofinsM100> RegistrosM100 { get; set; }
        public List<PisCofinsM200> RegistrosM200 { get; set; }
        public List<PisCofinsM500> RegistrosM500 { get; set; }
        public List<PisCofins1100> Registros1100 { get; set; }
        public List<PisCofins1500> Registros1500 { get; set; }
        public List<PisCofinsM600> RegistrosM600 { get; set; }
        public PisCofinsSetting ConfiguracaoApuracao { get; set; }
        public SAPbobsCOM.Company Company { get; set; }
        public TipoContabilizacaoEnum TipoContabilizacao { get; set; }
        public CenarioContabilizacaoPISCOFINS CenarioContabilizacaoPISCOFINS { get; set; }
        public Entidade Entidade { get; set; }
        public List<PisCofinsM205> RegistrosM205 { get; set; }
        public List<PisCofinsM605> RegistrosM605 { get; set; }
    }
}
