/*
 * Enums for the origin, the status and the target component of an update. Each starts at 0 with a
 * neutral member (Desconhecida or Nenhum).
 */
namespace GaldeZa.DI.Atualizacao
{
    public enum OrigemAtualizacaoEnum
    {
        Desconhecida = 0,
        Comando = 1,
        Inicio = 2,
        Alinhamento = 3
    }

    public enum StatusAtualizacaoEnum
    {
        Nenhum = 0,
        Pendente = 1,
        Baixando = 2,
        Aplicando = 3,
        Concluida = 4,
        Erro = 5,
        /// <summary>
        /// Cancelada has no explicit value, so it takes 6, one after Erro, and AguardandoReinicio
        /// follows at 7.
        /// </summary>
        Cancelada,
        AguardandoReinicio = 7
    }

    public enum ComponenteAtualizacaoEnum
    {
        Nenhum = 0,
        AddOn = 1,
        Servico = 2,
        ProvedorExterno = 3,
        Todos = 4
    }
}
