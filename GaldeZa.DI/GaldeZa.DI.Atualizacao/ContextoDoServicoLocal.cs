/*
 * Holds what a screen hands to the service and monitor flow about the service installed on this
 * machine: the product, component, folder, version and monitor name, plus delegates that list,
 * stop and start services and try database connections. The caller fills the properties and then
 * calls Validar, which throws InvalidOperationException at the first required value that is
 * missing or invalid.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// O que a tela informa ao fluxo do serviço/monitor, para olhar o serviço instalado nesta máquina:
    /// produto, pasta, versão, serviço monitor e as ações de listar, parar e iniciar serviços.
    /// </summary>
    public class ContextoDoServicoLocal
    {
        public ProdutoDeAtualizacao Produto { get; set; }

        /// <summary>Componente do hotfix tratado pelo fluxo do serviço.</summary>
        public ComponenteAtualizacaoEnum Componente { get; set; } = ComponenteAtualizacaoEnum.Servico;
        public string Pasta { get; set; }
        public string Versao { get; set; }
        public string NomeDoServicoMonitor { get; set; }
        public Func<IEnumerable<string>> NomesDosServicos { get; set; }
        public Action<string> PararServico { get; set; }
        public Action<string> IniciarServico { get; set; }
        /// <summary>
        /// Validar does not check ConectarBanco, BasesDoSap or ConectarNaBase, so they can still be
        /// null after it succeeds and must be checked before they are invoked.
        /// </summary>
        public Func<bool> ConectarBanco { get; set; }
        public Func<IEnumerable<string>> BasesDoSap { get; set; }
        public Func<string, bool> ConectarNaBase { get; set; }

        /// <summary>
        /// The checks run in order and stop at the first failure, so the message names one problem
        /// only: a null Produto together with a blank Pasta reports just "Produto não informado.".
        /// Blank and whitespace-only strings count as missing.
        /// </summary>
        public void Validar()
        {
            if (this.Produto == null)
                throw new InvalidOperationException("Produto não informado.");
            if (this.Componente == ComponenteAtualizacaoEnum.AddOn || this.Componente == ComponenteAtualizacaoEnum.Todos)
                throw new InvalidOperationException("Componente do serviço inválido.");
            if (string.IsNullOrWhiteSpace(this.Pasta))
                throw new InvalidOperationException("Pasta do serviço não informada.");
            if (string.IsNullOrWhiteSpace(this.Versao))
                throw new InvalidOperationException("Versão do serviço não informada.");
            if (string.IsNullOrWhiteSpace(this.NomeDoServicoMonitor))
                throw new InvalidOperationException("Serviço monitor não informado.");
            if (this.NomesDosServicos == null)
                throw new InvalidOperationException("Lista de serviços não informada.");
            if (this.PararServico == null)
                throw new InvalidOperationException("Ação de parar serviço não informada.");
            if (this.IniciarServico == null)
                throw new InvalidOperationException("Ação de iniciar serviço não informada.");
        }
    }
}
