/*
 * Chooses the R11, R12 or R13 writer from the parameters' TipoRegistroIndividual. GerarArquivo
 * then builds a timestamped .txt path in the given folder, has that writer fill the file and
 * returns the path.
 */
using System;
using GaldeZa.DI.PER_DCOMP.Arquivo.Individual.Registros;
using GaldeZa.DI.PER_DCOMP.Dominio;
using Obberel.DI;
using TaxOne.Tipos;
using GaldeZa.DI.PER_DCOMP.Dominio.Enums;

namespace GaldeZa.DI.PER_DCOMP.Arquivo.Individual
{
    public class ArquivoPER_DCOMP
    {
        private IRegistroPER_DCOMP _registro;
        private ParametrosPERDCOMP _parametros;
        private string _nomeRegistro;
        
        public ArquivoPER_DCOMP(ParametrosPERDCOMP parametros)
        {
            _parametros = parametros;

            // Only these three values are handled; for any other value the writer and its name
            // both stay null.
            switch (_parametros.TipoRegistroIndividual)
            {
                case TipoRegistroIndividualEnum.RegistroR11:
                    _registro = new RegistroR11(_parametros);
                    _nomeRegistro = "R11";
                    break;
                case TipoRegistroIndividualEnum.RegistroR12:
                    _registro = new RegistroR12(_parametros);
                    _nomeRegistro = "R12";
                    break;
                case TipoRegistroIndividualEnum.RegistroR13:
                    _registro = new RegistroR13(_parametros);
                    _nomeRegistro = "R13";
                    break;
            }
        }

        public string GerarArquivo(string caminhoArquivo)
        {
            // The path is folder\type-period-timestamp.txt. The period goes through NoSimbols with
            // spaces removed, and the timestamp comes from DataBaseAdapter.GetServerDate, to the
            // second. Two calls in the same second for the same type and period get the same name,
            // and the writer appends to that file.
            var file = caminhoArquivo + @"\" + _nomeRegistro + "-" + _parametros.Periodo.NoSimbols().Replace(" ", "") + "-" +
                       DataBaseAdapter.GetServerDate().ToString("dd-MM-yyyy-HHmmss") + ".txt";

            _registro.Escrever(file);

            return file;
        }
    }
}
