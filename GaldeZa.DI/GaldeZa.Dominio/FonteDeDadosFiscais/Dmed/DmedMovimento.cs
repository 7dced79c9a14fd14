using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.Dmed
{
    /// <summary>Documento de prestação de serviço de saúde com o CPF do tomador e o valor pago, como a Dmed o lê do SAP Business One.</summary>
    public class DmedMovimento
    {
        public int ObjType { get; set; }
        public int DocEntry { get; set; }
        public string Modelo { get; set; }
        public string Situacao { get; set; }
        public string ChaveAutenticacao { get; set; }
        public string Nome { get; set; }
        public string Cpf { get; set; }
        public decimal ValorPago { get; set; }
    }

    public interface ITodosOsMovimentosDaDmed
    {
        List<DmedMovimento> ObterMovimentosDmed(int bplId, DateTime dataInicial, DateTime dataFinal, bool filtrarNotasDeSaidaPorDataDePagamento);
    }
}
