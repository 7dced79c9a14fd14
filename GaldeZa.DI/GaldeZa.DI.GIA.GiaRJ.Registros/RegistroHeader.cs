/*
 * Writes the type 0000 header line and then drives the movement records it was given. The
 * constructor fills the fixed indicator and version fields and registers those records as
 * children. Append stamps the generation date from the store's start date and writes the header
 * line. It then calls each record's Append in list order with the store's movements, passing the
 * shared Contador in and reading it back.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroHeader : RegistroGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;
        private readonly List<IRegistroMovimentoGiaRj> _registroMovimentos;

        private readonly NumericoDataHoraGiaRj _dataGeracao = new NumericoDataHoraGiaRj("DataGeração", isMandatory: true);
        private readonly AlphaGiaSp _indicador = new AlphaGiaSp("Indicador", 1);
        private readonly AlphaGiaSp _versao = new AlphaGiaSp("Versao", 10);
     
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 816);

        public RegistroHeader(IGiaRjStore giaRjStore, List<IRegistroMovimentoGiaRj> registroMovimentos) : base("0000")
        {
            _giaRjStore = giaRjStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            SetCamposFixos();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _indicador.Value = "S";
            _versao.Value = "0.3.3.5";
        }

        private void AddFields()
        {
            AddField(_dataGeracao);
            AddField(_indicador);
            AddField(_versao);
            AddField(_filler);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var movimentos = _giaRjStore.Movimentos;
            _dataGeracao.Value = _giaRjStore.DataInicio;
            AppendLine(stringBuilder);
            // Contador goes to each record and is copied back afterwards, so the next record
            // continues from the value the previous one left. Reordering the list changes the
            // value each record sees.
            foreach (var registroMovimentoGiaRj in _registroMovimentos)
            {
                registroMovimentoGiaRj.Contador = Contador;
                registroMovimentoGiaRj.Append(stringBuilder, movimentos);
                Contador = registroMovimentoGiaRj.Contador;
            }
        }
    }
}
