/*
 * Pipe-delimited layout of the 0010 line, mapped by position: the record code, Cnpj, RazaoSocial,
 * Ie, Endereco, Cep, Municipio and Uf, all read as strings.
 */
using FileHelpers;

namespace GaldeZa.DI.FCI.DataImport.Bloco0
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro0010
    {
        public string Reg;
        public string Cnpj;
        public string RazaoSocial;
        public string Ie;
        public string Endereco;
        public string Cep;
        public string Municipio;
        public string Uf;
    }
}
