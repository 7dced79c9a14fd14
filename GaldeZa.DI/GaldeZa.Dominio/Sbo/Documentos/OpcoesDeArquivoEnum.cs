using System.ComponentModel;

namespace GaldeZa.Dominio.Sbo.Documentos
{
    /// <summary>O que fazer com o documento impresso: ver, imprimir, gravar em PDF ou enviar por e-mail.</summary>
    public enum OpcoesDeArquivoEnum
    {
        [Description("Visualizar")]
        Preview,

        [Description("Imprimir")]
        Imprimir,

        [Description("PDF")]
        PDF,

        [Description("E-mail")]
        Email
    }
}
