using System.Collections.Generic;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    /// <summary>
    /// Estrutura do registro:
    /// D509 - AJUSTES DA CONTRIBUIÇÃO PARA O PIS/PASEP E DA COFINS DE SERVIÇO DE SUBEMPREITADA, DE SERVIÇOS HOTELEIROS E DE TRANSPORTE DE CARGAS NÃO EMISSORES DE NOTA FISCAL DE SERVIÇO DE TRANSPORTE.
    /// </summary>
    public class RegistroD509 : Sped.Registro, Sped.IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;
        private List<Sped.Movimento> _movimentos;

        private readonly Sped.Campos.Alpha _identificacaoProcesso = new Sped.Campos.Alpha("NUM_PROC", 20, false, true);
        private readonly Sped.Campos.Alpha _indicadorOrigemProcesso = new Sped.Campos.Alpha("IND_PROC", 1, false, true);

        public RegistroD509(
            IContribStore storeContrib
        ) : base("D509")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        /// <summary>
        /// The order of AddField is the output order: NUM_PROC and then IND_PROC.
        /// </summary>
        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public void Append(Sped.IStringBuilder stringBuilder, List<Sped.Movimento> movimentos)
        {
            // Keeps the parent's movements on the instance; each call replaces the list from the
            // previous document.
            _movimentos = movimentos;
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
