using System.ComponentModel;

namespace GaldeZa.DI.LogTables.TabelaDeRelacaoLog
{
    /// <summary>A operação que o log de relação grava (a descrição é o texto gravado).</summary>
    public enum OperacaoTabelaLogDeRelacaoEnum
    {
        [Description("Adição")]
        OperacaoAdicao,
        [Description("Alteração")]
        OperacaoAlteracao,
        [Description("Exclusão")]
        OperacaoExclusao
    }
}
