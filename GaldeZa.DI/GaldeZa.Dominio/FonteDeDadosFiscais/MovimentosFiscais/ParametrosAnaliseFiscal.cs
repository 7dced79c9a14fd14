using System;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais
{
    /// <summary>Filtro da análise fiscal de movimentos: entidade, operações, período e o usuário e computador que a pedem.</summary>
    public class ParametrosAnaliseFiscal
    {
        public int EntidadeId { get; set; }
        public IndicadorOperacaoEnum[] Operacao { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int Usuario { get; set; }
        public string Computador { get; set; }
        public string CompanyDB { get; set; }
    }
}
