/*
 * Municipal identification kind: 1 is the registration number, 2 is the institution's internal
 * code.
 */
namespace GaldeZa.DI.DES_IF
{
    public enum DesIfIndicaInscricaoMunicipalEnum
    {
        InscricaoMunicipal = 1,
        CodigointernodaInstituicao = 2
    }
}
