using System;
using System.Collections.Generic;
using GaldeZa.DI.PER_DCOMP.Dominio.Enums;

namespace GaldeZa.DI.PER_DCOMP.Dominio.Enums
{
    /// <summary>O registro do PER/DCOMP que o arquivo individual escreve: um arquivo por registro.</summary>
    public enum TipoRegistroIndividualEnum
    {
        RegistroR11 = 11,
        RegistroR12 = 12,
        RegistroR13 = 13
    }
}

namespace GaldeZa.DI.PER_DCOMP.Dominio
{
    /// <summary>O serviço do PER/DCOMP que os parâmetros do arquivo levam: as apurações da entidade e os seus registros R11, R12 e R13.</summary>
    public interface IPERDCOMP_Servico
    {
        void PreencherRegistros(PERDCOMP_Apuracao apuracao);
        void PreencherRegistrosR11Periodo(PERDCOMP_Apuracao apuracao, ParametrosPERDCOMP parametros);
        void PreencherRegistrosR12Periodo(PERDCOMP_Apuracao apuracao, ParametrosPERDCOMP parametros);
        void PreencherRegistrosR13Periodo(PERDCOMP_Apuracao apuracao, ParametrosPERDCOMP parametros);
        List<PERDCOMP_Apuracao> ObterApuracoesPor(int entidadeId);
        void Salvar(PERDCOMP_Apuracao apuracao);
        ParametrosPERDCOMP ObterParametros(string periodo, DateTime dataInicial);
        void CarregarMovimentos(PERDCOMP_Apuracao apuracao);
    }
}

namespace GaldeZa.DI.PER_DCOMP.Arquivo.Individual.Registros
{
    /// <summary>Um registro do arquivo individual do PER/DCOMP: escreve as suas linhas no arquivo e as lê de volta.</summary>
    public interface IRegistroPER_DCOMP
    {
        void Escrever(string nomeArquivo);
        object[] ObterDadosArquivo(string nomeArquivo);
    }
}
