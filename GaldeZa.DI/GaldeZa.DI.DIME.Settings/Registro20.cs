/*
 * Writes record 20 from the accountant data in the store, then lets the movement records passed in
 * write their own output through the same builder. The constructor registers four fields and the
 * child records. Each Append refills the shared field objects before AppendLine serializes them.
 */
using System;
using GaldeZa.DI.GIA.Campos;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro20 : RegistroDime
    {
        private readonly List<IRegistroMovimentoDime> _registroMovimentoDimes;
        private readonly IDimeStore _dimeStore;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("CPF", 11,true);

        private readonly AlphaGiaSp _nome = new AlphaGiaSp("nome", 50, false, false);

        private readonly NumericoDataHoraDime _dataHora = new NumericoDataHoraDime("DataHora", true);

        public Registro20(IDimeStore dimeStore, List<IRegistroMovimentoDime> registroMovimentoDimes) : base("20")
        {
            _dimeStore = dimeStore;
            _registroMovimentoDimes = registroMovimentoDimes;

            AddFields();
            AddRecords(registroMovimentoDimes.ToList<IRegistroDime>());
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_cpf);
            AddField(_nome);
            AddField(_dataHora);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var contabilista = _dimeStore.Contabilista;
            _quadro.Value = string.Empty;
            _cpf.Value = contabilista.Cpf.NoSimbols();
            _nome.Value = contabilista.Nome;
            // DateTime.Now is read on every call, so each output carries the local time of that
            // Append rather than a fixed timestamp.
            _dataHora.Value = DateTime.Now;

            // The callback calls Append(builder) on each child in list order. The cast cannot
            // fail, because the constructor's ToList<IRegistroDime> call compiles only when every
            // IRegistroMovimentoDime is an IRegistroDime.
            AppendLine(stringBuilder, builder => { _registroMovimentoDimes.ForEach(c => ((IRegistroDime)c).Append(builder)); });
        }
    }
}
