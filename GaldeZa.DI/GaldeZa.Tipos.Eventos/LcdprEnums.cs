namespace GaldeZa.Tipos.Eventos
{
    // Códigos do leiaute do LCDPR (Livro Caixa Digital do Produtor Rural), como as tabelas de domínio os gravam.

    public enum LcdprVersaoEnum
    {
        Versao11 = 11,
        Versao13 = 13
    }

    /// <summary>IND_INI_PER do registro 0000.</summary>
    public enum LcdprIndicadorPeriodoEnum
    {
        Regular = 0,
        Abertura = 1,
        Inicio = 2
    }

    /// <summary>SIT_ESPECIAL do registro 0000.</summary>
    public enum LcdprSituacaoEspecialEnum
    {
        Normal = 0,
        Falecimento = 1,
        Espolio = 2,
        Saida = 3
    }

    public enum LcdprStatusEnum
    {
        Inativo = 0,
        Ativo = 1
    }

    /// <summary>TIPO_EXPLORACAO do registro 0040.</summary>
    public enum LcdprTipoExploracaoImovelEnum
    {
        Exploracao = 1,
        Condominio = 2,
        Arrendado = 3,
        Parceria = 4,
        Comodato = 5,
        Outros = 6
    }

    /// <summary>TIPO_CONTRAPARTE do registro 0045: condômino, arrendador, parceiro, comodante, outro.</summary>
    public enum LcdprTipoTerceiroEnum
    {
        Exploracao = 1,
        Condominio = 2,
        Arrendado = 3,
        Parceria = 4,
        Comodato = 5
    }

    /// <summary>TIPO_DOC do registro Q100.</summary>
    public enum LcdprTipoDocumentoEnum
    {
        NotaFiscal = 1,
        Fatura = 2,
        Recibo = 3,
        Contrato = 4,
        FolhadePagamento = 5,
        Outros = 6
    }

    /// <summary>TIPO_LANC do registro Q100.</summary>
    public enum LcdprTipoLancamentoEnum
    {
        ReceitaAtividadeRural = 1,
        Despesascusteio = 2,
        ReceitaPprodutos = 3
    }
}
