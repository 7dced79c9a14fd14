using System;
using System.Linq;

namespace GaldeZa.DI.DIMP.Infra
{
    /// <summary>Validação dos valores lidos da planilha de carga da DIMP.</summary>
    public static class DIMPValidacoes
    {
        /// <summary>Devolve o valor se estiver entre os válidos do campo; senão, erro com o campo e os valores aceitos.</summary>
        public static int ValidarValores(this int valor, int[] valoresValidos, string campo)
        {
            if (!valoresValidos.Contains(valor))
                throw new ArgumentException($"Valor {valor} inválido para o campo {campo}. Valores aceitos: {string.Join(", ", valoresValidos)}.");

            return valor;
        }
    }
}
