/*
 * Writes one F025 line per participant in the store whose State is "PE", filling the fields from
 * that participant and from the store's first movement.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoF
{
    public class RegistroF025 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private readonly Alpha _siglaUf = new Alpha("UF_SF", 2, false, false);
        private readonly Numerico _codMunicipio = new Numerico("COD_MUN", 7, true, false, 0);
        private readonly NumericoCodigoIdentificacao _numeroAutorizacao = new NumericoCodigoIdentificacao("NUM_AUT", 10, true);
        private readonly NumericoData _dataAutorizacao = new NumericoData("DT_AUT", true);
        private readonly Alpha _codParticipante = new Alpha("COD_PART", 28, false, false);

        public RegistroF025(IStoreSef storeSef) : base("F025")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_siglaUf);
            AddField(_codMunicipio);
            AddField(_numeroAutorizacao);
            AddField(_dataAutorizacao);
            AddField(_codParticipante);
        }

        /// <summary>
        /// Writes nothing; the output comes from the overload that takes the movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Participants and the movement used for DT_AUT both come from the store; with no
        /// participant in "PE" nothing is written.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var participante in _storeSef.Participantes.Where(c => c.State == "PE"))
            {
                // SetCampos refills the shared field objects for each participant before that
                // participant's line is written.
                SetCampos(participante);

                AppendLine(stringBuilder);
            }
        }

        private void SetCampos(Participante participante)
        {
            // The first movement supplies DT_AUT; when the store has no movements this is null and
            // DT_AUT keeps the value it already held.
            var movimento = _storeSef.Movimentos?.FirstOrDefault();
            _siglaUf.Value = participante.State;
            _codMunicipio.Value = participante.CodigoMunicipio;
            // NUM_AUT is set to zero for every participant.
            _numeroAutorizacao.Value = 0m;
            if (movimento != null)
                _dataAutorizacao.Value = movimento.DocLanc;
            _codParticipante.Value = participante.Codigo;
        }
    }
}
