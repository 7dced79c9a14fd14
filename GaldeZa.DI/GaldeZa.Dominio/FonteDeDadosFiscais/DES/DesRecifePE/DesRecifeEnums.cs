namespace GaldeZa.Dominio.FonteDeDadosFiscais.DES.DesRecifePE
{
    // Códigos do arquivo de RPS e serviços recebidos do ISS de Recife (registros 20 e 40), com os valores que os enumerados
    // da mesma DES (GaldeZa.DI.DES.DESRecifePE.Enuns) e o próprio serviço já dão aos campos: status 1/2, CPF 1 e CNPJ 2, ISS retido 1/0.

    /// <summary>Opção pelo Simples do tomador ou do prestador (campo de 1 posição dos registros 20 e 40).</summary>
    public enum OpcaoPeloSimples
    {
        Outros = 0,
        SimplesNacional = 1,
        MEI = 2
    }

    /// <summary>Incentivo cultural do RPS (registro 20).</summary>
    public enum IncentivoCultural
    {
        Nao = 0,
        Sim = 1
    }

    /// <summary>ISS retido da nota (registros 20 e 40).</summary>
    public enum DECNTipoDoNotaTomada
    {
        NAO = 0,
        SIM = 1
    }

    /// <summary>Status do documento de serviço recebido (registro 40), como o do RPS: 1 normal, 2 cancelado.</summary>
    public enum DECNStatusDaNota
    {
        Normal = 1,
        Cancelada = 2
    }

    /// <summary>Identificação do CPF/CNPJ do prestador (registro 40), como a do tomador no registro 20.</summary>
    public enum DECNIdentificacaoCPFCNPJPrestador
    {
        FisicaCPF = 1,
        JuridicaCNPJ = 2
    }

    /// <summary>Tipo do documento de serviço recebido (registro 40).</summary>
    public enum TipoDeOrigemDoDocumento
    {
        NFSOuNFSE = 1
    }

    /// <summary>Tipo de tributação do serviço tomado, pelo CFOP e pelo ISS da nota.</summary>
    public enum TipoDoNota
    {
        IntermunicipalRecife = 1,
        InterestadualRecife = 2,
        IsentoImuneRecife = 3
    }
}
