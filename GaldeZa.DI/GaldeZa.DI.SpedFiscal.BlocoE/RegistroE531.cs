/*
 * Writes E531 lines for adjustment movements that its parent E530 passes as a list. Because the
 * params Append does nothing, lines appear only through the list overload. Each movement becomes
 * one line. The participant code is resolved through the store's participants, and the document,
 * item, value and access key are copied from the movement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.Framework;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE531 : Registro, IRegistroFilho
    {
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Alpha _subSerie = new Alpha("SUB", 3);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 9);
        private readonly NumericoData _data = new NumericoData("DT_DOC");
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        /// <summary>
        /// VL_AJ_ITEM takes the movement's value with 18 digits and 2 decimals.
        /// </summary>
        private readonly Numerico _valorAjusteItem = new Numerico("VL_AJ_ITEM", 18, false, scale: 2);
        private readonly Alpha _chaveAcesso = new Alpha("CHV_DOCe", 44);
        private readonly IFiscalStore _fiscalStore;

        public RegistroE531(IFiscalStore fiscalStore) : base("E531")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_data);
            AddField(_codigoItem);
            AddField(_valorAjusteItem);
            AddField(_chaveAcesso);
        }

        /// <summary>
        /// A call through the common record interface writes nothing; output comes only from the
        /// overload below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) { }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // The object sequence is read as a List of AjusteApuracaoMovimento, so it must hold
            // those movements.
            foreach (var ajuste in registros as List<AjusteApuracaoMovimento>)
            {
                // Participants are matched on CardCode. When none matches, an empty Participante
                // stands in so that the next line can fall back.
                var participante =
                    _fiscalStore.Participantes.FirstOrDefault(c => c.CardCode == ajuste.Participante) ?? new Participante();
                 // Example: with ajuste.Participante "C001" and a match whose Codigo is "P9",
                 // COD_PART is "P9". With no match or an empty Codigo, it is "C001".
                 _codigoParticipante.Value = String.IsNullOrEmpty(participante.Codigo) ? ajuste.Participante : participante.Codigo;
                _codigoModelo.Value = ajuste.ModeloFiscal;
                _serie.Value = ajuste.Serie;
                _subSerie.Value = ajuste.SubSerie;
                _numeroDocumento.Value = ajuste.NumeroDocumento;
                _data.Value = ajuste.DataDocumento;
                _codigoItem.Value = ajuste.Item;
                _valorAjusteItem.Value = ajuste.Valor;
                _chaveAcesso.Value = ajuste.ChaveAcesso;
                // One line is written per movement, with all fields overwritten each time, so no
                // value carries over from the previous movement.
                AppendLine(stringBuilder);
            }
        }
    }
}
