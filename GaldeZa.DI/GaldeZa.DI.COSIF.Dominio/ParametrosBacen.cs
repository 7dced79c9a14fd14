/*
 * Pairs an apuração with the BACEN record type being handled; ObterTipoRegistro turns that type
 * into its numeric code, 4010 or 4016, and returns 0 for any other value.
 */
using GaldeZa.Dominio.Enumeradores;

namespace GaldeZa.DI.COSIF.Dominio
{
    public class ParametrosBacenCOSIF
    {
        public CosifApuracao CosifApuracao { get; set; }
        public TipoRegistroBacenEnum TipoRegistro { get; set; }

        public int ObterTipoRegistro()
        {
            switch (TipoRegistro)
            {
                case TipoRegistroBacenEnum.Registro4010:
                    return 4010;
                case TipoRegistroBacenEnum.Registro4016:
                    return 4016;
                default:
                    return 0;
            }
        }
    }
}
