/*
 * Maps a four-column pipe-delimited line through FileHelpers, with every column kept as text in
 * field declaration order.
 */
using FileHelpers;
using GaldeZa.DI.DES_BH.Converters;

namespace GaldeZa.DI.DES_BH.Registros
{
    [DelimitedRecord("|")]
    public class RegistroH
    {
        public string TipoDoRegistro;        
        public string InscricaoMunicipal;
        public string CNPJCPF;        
        public string VersaoDoSistema;
    }       
}
