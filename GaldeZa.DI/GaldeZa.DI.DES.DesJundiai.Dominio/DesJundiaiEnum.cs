/*
 * Groups two enums whose members start at 1, so the default value 0 of either type matches no
 * named member.
 */
namespace GaldeZa.DI.DES.DesJundiai.Dominio
{
    public class DesJundiaiEnum
    {
        public enum TipoDaNotaFiscal
        {
            Tributada = 1,
            Cancelada = 2,
            Anulada = 3,
            Isenta = 4,
            Retida = 5,
            PagtoPeloPrestador = 6,
            Imune = 7,
            SJudicial = 8
        }

        public enum Pessoa
        {
            Fisico = 1,
            Juridica = 2
        }
    }
}
