/*
 * Writes a COSIF text file by appending three records in a fixed order: identification, data
 * lines, then a closing control record, all sharing one ParametrosBacenCOSIF. GerarArquivo builds
 * the name from the folder, the record type and the server time down to the second, and returns
 * that path.
 */
using System.Collections.Generic;
using GaldeZa.DI.COSIF.Dominio;
using Obberel.DI;

namespace GaldeZa.DI.COSIF.Arquivo.Registros
{
    public class ArquivoBacenCOSIF
    {
        private ParametrosBacenCOSIF _parametros;
        private List<IRegistroCosif> _registros;

        public ArquivoBacenCOSIF( ParametrosBacenCOSIF parametros )
        {
            _parametros = parametros;
            _registros = new List<IRegistroCosif>()
            {
                new RegistroIdentificacao(_parametros),
                new RegistroDadosAPartir03_2022(_parametros),
                new RegistroControleFinal(_parametros)
            };
        }

        public string GerarArquivo(string caminhoArquivo)
        {   
            string nomeArquivo = string.Format("{0}\\{1}_{2}_{3}.txt", caminhoArquivo, "BACEN_COSIF", _parametros.ObterTipoRegistro(),  DataBaseAdapter.GetServerDate().ToString("dd-MM-yyyy-HHmmss"));
            _registros.ForEach(c => { c.Escrever(nomeArquivo); });

            return nomeArquivo;
        }

    }
}
