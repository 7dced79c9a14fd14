/*
 * Holds the filter for a fiscal movement search and checks it during construction. The constructor
 * stores the values, ValidarClasse collects a message for an unset date or a zero EntidadeId, and
 * MostarErros throws one Exception listing them, so an invalid instance is never returned.
 * Computador and Usuario can be set afterwards and are not checked.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Helpers
{
    public class MovimentoFiscalParametros
    {
        readonly private Dictionary<string, string> _erros;
        public int EntidadeId { get; }
        public string CodigoParceiro { get; }
        public IndicadorOperacaoEnum[] Operacao { get; }
        public DateTime DataInicio { get; }
        public DateTime DataFim { get; }
        public string Computador { get; set; }
        public int Usuario { get; set; }
        public MovimentoFiscalParametros(int entidadeId, string codigoParceiro, IndicadorOperacaoEnum[] operacao, DateTime dataInicio, DateTime dataFim)
        {
            EntidadeId = entidadeId;
            CodigoParceiro = codigoParceiro;
            Operacao = operacao;
            DataInicio = dataInicio;
            DataFim = dataFim;
            _erros = new Dictionary<string, string>();

            ValidarClasse();
        }
        private void ValidarClasse()
        {
            // Year 1 matches default(DateTime), meaning a date that was never set.
            if (DataInicio.Year == 1 || DataFim.Year == 1)
            {
                _erros.Add("Data Inválida", "Informe um periodo válido!");
            }

            if (EntidadeId == 0)
            {
                _erros.Add("Entidade Não Informada", "Informe uma Entidade!");
            }

            MostarErros();
        }

        private void MostarErros()
        {
            if (_erros.Count == 0)
            {
                return;
            }

            string lsErro = string.Empty;

            foreach (var erro in _erros)
            {
                lsErro += $"\n{erro.Value}";
            }

            // If both checks fail, the message holds both texts, each after a newline, in the
            // order they were added.
            throw new Exception($"Erros Encontrados \n{lsErro}");
        }
    }
}
