// Os enums das tabelas de domínio da NFS-e: os membros e a ordem são os das linhas que cada tabela grava (InicialValues).
namespace GaldeZa.DI.Nfse
{
    /// <summary>Forma de cancelamento da NFS-e pelo município (tabela TypeCancellation).</summary>
    public enum TypeCancellationEnum
    {
        None = 0,
        NumerodaNota = 1,
        NumerodaNotaCodigoCancelamento = 2,
        NumerodaNotaCodigoMunicipioIbge = 3,
        Sequencia = 4
    }

    /// <summary>Versão do leiaute da NFS-e (tabela LayoutVersion).</summary>
    public enum LayoutVersionEnum
    {
        NaoInformado = 0,
        Versao1 = 1,
        Versao2006 = 2
    }

    /// <summary>Regime especial de tributação do prestador (tabela RegimeTributacao).</summary>
    public enum RegimeTributacaoEnum
    {
        NaoInformado = 0,
        MicroempresaMunicipal = 1,
        Estimativa = 2,
        SociedadeProfissionais = 3,
        Cooperativa = 4,
        MicroempresarioIndividual = 5,
        MicroempresarioEmpresaPequenoPorte = 6,
        IsencaoImunidade = 7,
        MovimentoMensal = 8,
        IssqnProfissionaisAutonomos = 9,
        IssqnSociedadeProfissionaisPj = 10,
        TributadoFixo = 11,
        ConstrucaoCivil = 12
    }
}

namespace GaldeZa.DI
{
    /// <summary>
    /// Situação do lote de documentos enviado (tabelas StatusLoteDoc da NFS-e e StatusLoteNfts da NFTS): os nomes em inglês da NFTS
    /// são os mesmos estados.
    /// </summary>
    public enum StatusLoteDocEnum
    {
        Nenhum = 0,
        EmProcessamento = 1,
        ErroInterno = 2,
        Rejeitado = 3,
        AguardandoRetorno = 4,
        Processado = 5,
        Process = EmProcessamento,
        Rejected = Rejeitado,
        AwaintingReturn = AguardandoRetorno,
        Authorized = Processado
    }
}

namespace GaldeZa.DI.Nfse.Bloco
{
    /// <summary>Situação do bloco de notas (tabela SatatusBloco).</summary>
    public enum SatatusBlocoEnum
    {
        Nenhum = 0,
        Aberto = 1,
        Fechado = 2
    }
}

namespace GaldeZa.DI.Nfse.BlocoAidf
{
    /// <summary>Situação do bloco da AIDF (tabela StatusBlocoAidf).</summary>
    public enum StatusBlocoAidfEnum
    {
        Nenhum = 0,
        Disponivel = 1,
        Convertido = 2
    }
}
