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
    /// <summary>Método de envio do lote à prefeitura (tabela MetodoDeEnvio).</summary>
    public enum MetodoDeEnvioEnum
    {
        Sincrono = 0,
        Assincrono = 1
    }

    /// <summary>Regime de apuração dos tributos do optante do Simples Nacional na NFS-e nacional (tabela RegimeApuracaoSimplesNacional).</summary>
    public enum RegimeApuracaoSimplesNacionalEnum
    {
        NaoInformado = 0,
        TributosFederaisMunicipalPeloSn = 1,
        TributosFederaisPeloSnEIssqnPelaNfse = 2,
        TributosFederaisMunicipalPelaNfse = 3
    }

    /// <summary>Porte da empresa (tabela ClassificacaoDaEmpresa).</summary>
    public enum ClassificacaoDaEmpresaEnum
    {
        NaoInformada = 0,
        MicroEmpresa = 1,
        EmpresaDePequenoPorte = 2,
        EmpresaDeMedioPorte = 3,
        EmpresaDeGrandePorte = 4
    }

    /// <summary>Quem autoriza a NFS-e: o município ou o emissor nacional (tabela EmissorDaAutorizacao).</summary>
    public enum EmissorDaAutorizacaoEnum
    {
        Municipal = 0,
        Nacional = 1
    }

    /// <summary>Fila do serviço de autorização (tabela ServicosDeAutorizacao).</summary>
    public enum ServicosDeAutorizacaoEnum
    {
        Fila00 = 0, Fila01 = 1, Fila02 = 2, Fila03 = 3, Fila04 = 4, Fila05 = 5, Fila06 = 6,
        Fila07 = 7, Fila08 = 8, Fila09 = 9, Fila10 = 10, Fila11 = 11, Fila12 = 12
    }

    /// <summary>Regime tributário do emitente, como o CRT da nota: Simples, Simples com excesso de sublimite, normal (tabela TaxRegime).</summary>
    public enum TaxRegimeEnum
    {
        None = 0,
        Simple = 1,
        Excess = 2,
        Normal = 3
    }

    /// <summary>Motivo do cancelamento da NFS-e (tabela DocCancel).</summary>
    public enum DocCancelEnum
    {
        None = 0,
        ErrorInIssuing = 1,
        ServiceNotProvided = 2,
        DuplicityNote = 3,
        Others = 4
    }

    /// <summary>Ambiente da NFS-e, com os códigos do tpAmb: 1 produção, 2 homologação (tabela EnvironmentInv).</summary>
    public enum EnvironmentInvEnum
    {
        Production = 1,
        Ratification = 2
    }

    /// <summary>Versão da integração com a prefeitura: 1.00 Ginfes, 2.00 GissOnline (tabela VersaoIntegracao).</summary>
    public enum VersaoIntegracaoEnum
    {
        Ginfes = 1,
        GissOnline = 2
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
