/*
 * Creates an sp0546_Dimp object through DBGaldeZa, sets its DimpId to the escrituracao's Id and
 * executes it.
 */
using System;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Script;
using GaldeZa.Infra.BancoDeDados;

namespace GaldeZa.DI.DIMP.Infra
{
    public class ServicoDoCarregamentoDimp
    {
        public void CarregarDimp(DIMPEscrituracao escrituracao)
        {
            try
            {
                //Carrega os registros para o Dimp selecionada.
                var carregarDimp = DBGaldeZa.CreateObject<sp0546_Dimp>();
                carregarDimp.DimpId = escrituracao.Id;
                carregarDimp.Execute(true);
            }
            catch (Exception ex)
            {
                // The new exception carries only the caught message, without the original as its
                // inner exception. A null escrituracao also ends here.
                throw new Exception("Erro ao carregar movimento DIMP. Erro: " + ex.Message);
            }
        }
    }
}
