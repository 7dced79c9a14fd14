using System;
using GaldeZa.DI.BACEN.Dominio.Enumeradores;

namespace GaldeZa.DI.BACEN.Repositorio
{
    /// <summary>A natureza (NaturezaContaEnum) das linhas dos demonstrativos do BACEN.</summary>
    public class BacenServico
    {
        /// <summary>
        /// A natureza pelo código da conta, como o COSIF agrupa as contas pelo primeiro dígito: 1 e 2 ativo, 3 e 9 compensação,
        /// 4 e 5 passivo, 6 patrimônio líquido, 7 e 8 resultado.
        /// </summary>
        public int ObterNaturezaConta(string codigoConta)
        {
            var grupo = (codigoConta ?? string.Empty).Trim();
            switch (grupo.Length == 0 ? ' ' : grupo[0])
            {
                case '1': case '2': return (int)NaturezaContaEnum.ContaDoAtivo;
                case '4': case '5': return (int)NaturezaContaEnum.ContaDoPassivo;
                case '6': return (int)NaturezaContaEnum.PatrimonioLiquido;
                case '7': case '8': return (int)NaturezaContaEnum.ContasDeResultado;
                case '3': case '9': return (int)NaturezaContaEnum.ContasDeCompensacao;
                default: return (int)NaturezaContaEnum.Outras;
            }
        }

        /// <summary>A natureza pela natureza da conta do SAP (NatAccount, o código da natureza da ECD: 01 ativo, 02 passivo, 03 patrimônio líquido, 04 resultado, 05 compensação, 09 outras).</summary>
        public int ObterNaturezaContaNovoFluxo(string natAccount)
        {
            return int.TryParse(natAccount?.Trim(), out var codigo) && Enum.IsDefined(typeof(NaturezaContaEnum), codigo)
                ? codigo
                : (int)NaturezaContaEnum.Outras;
        }
    }
}
