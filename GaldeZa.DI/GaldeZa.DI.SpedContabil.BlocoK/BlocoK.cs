/*
 * Builds block K of a SPED accounting text export, which covers the consolidated economic group.
 * BlocoK holds an opening record and a closing K990 record, and the K990 is given the opening
 * record. When the store has any consolidated companies, the opening record builds a fixed tree of
 * records: K030 holds K100, K200 and K300; K100 holds K110, which holds K115; K200 holds K210;
 * K300 holds K310, which holds K315. Each Append copies values from the shared IContabilStore into
 * the record's field objects and writes a line. It then calls its children's Append with the
 * current row as the key, and the children filter store rows by that row's Id. Field objects are
 * reused, so they are overwritten for every row written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedContabil.BlocoK
{
    internal class BlocoK : Bloco
    {
        public BlocoK(IContabilStore contabilStore)
        {
            var registroK001 = new RegistroK001(contabilStore);
            // The closing record gets the opening record, and the list keeps the opening record
            // first and the closing record last, which is the order in which the block is written.
            var k990 = new RegistroK990(registroK001);

            Registros = new List<IRegistro> { registroK001, k990 };
        }
    }

    public class RegistroK001 : RegistroAbertura
    {
        private IContabilStore _contabilStore;

        public RegistroK001(IContabilStore contabilStore) : base("K001")
        {
            _contabilStore = contabilStore;
            // The tree is built once, during construction, so the Any() check sees the store as it
            // is at that moment; rows added to the store later do not add child records.
            AddRecords();
        }

        private void AddRecords()
        {
            // With no consolidated companies the block gets no K030 subtree at all, and only the
            // opening and closing lines are written.
            if (_contabilStore.EmpresasConsolidadasK100.Any())
            {
                AddRecord(new RegistroK030(_contabilStore, new List<IRegistroFilho>()
                {
                    new RegistroK100(_contabilStore, new List<IRegistroFilho>()
                    {
                        new RegistroK110(_contabilStore, new List<IRegistroFilho>()
                        {
                            new RegistroK115(_contabilStore)
                        })
                    }),
                    new RegistroK200(_contabilStore, new List<IRegistroFilho>()
                    {
                        new RegistroK210(_contabilStore)
                    }),
                    new RegistroK300(_contabilStore, new List<IRegistroFilho>()
                    {
                        new RegistroK310(_contabilStore, new List<IRegistroFilho>()
                        {
                            new RegistroK315(_contabilStore)
                        })
                    })
                }));
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // The logger name uses only the first character of the base record's _registro value.
            var log = LogFactory.GetLog($"BLOCO {_registro.Value.ToString()[0]}");
            log.Info("Inicio de Abertura");

            // The movement indicator is 0 when consolidated companies exist and 1 when there are
            // none. This matches the condition used in AddRecords, so the indicator agrees with
            // whether a K030 subtree was built.
            if (_contabilStore.EmpresasConsolidadasK100.Any())
                AppendLineIndicadorMovimento(stringBuilder, 0);
            else
                AppendLineIndicadorMovimento(stringBuilder, 1);

            // Each record in Registros is appended with no parent key and is bracketed by start
            // and end log lines tagged with its number.
            foreach (var registro in Registros)
            {
                log.Info($"[{registro.NumeroRegistro}] Inicio");
                registro.Append(stringBuilder);
                log.Info($"[{registro.NumeroRegistro}] Fim");
            }

            log.Info("Final de Abertura");

        }
    }

    public class RegistroK030 : Registro
    {
        private IContabilStore _contabilStore;
        private readonly List<IRegistroFilho> _registroFilhos;

        #region [ Campos ]

        private readonly GaldeZa.DI.Sped.Campos.NumericoData DT_INI = new GaldeZa.DI.Sped.Campos.NumericoData("DT_INI", true);
        private readonly GaldeZa.DI.Sped.Campos.NumericoData DT_FIN = new GaldeZa.DI.Sped.Campos.NumericoData("DT_FIN", true);

        #endregion

        public RegistroK030(IContabilStore contabilStore, List<IRegistroFilho> registroFilhos) : base("K030")
        {
            _contabilStore = contabilStore;
            _registroFilhos = registroFilhos;
            // The children are registered in the base Registros and also kept in _registroFilhos.
            // Append walks _registroFilhos itself, in the order the list was built.
            _registroFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        private void AddFields()
        {
            AddField(DT_INI);
            AddField(DT_FIN);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // The dates are assigned before AppendLine because AppendLine writes the current field
            // values. The period is taken from the store and not from a parent key.
            DT_INI.Value = _contabilStore.ConglomeradoEconomicoPeriodo.DataInicial;
            DT_FIN.Value = _contabilStore.ConglomeradoEconomicoPeriodo.DataFinal;

            AppendLine(stringBuilder);

            foreach (var registroFilho in _registroFilhos)
            {
                // Each child is passed itself as the key; K100 does not read its key and walks
                // every consolidated company in the store.
                registroFilho.Append(stringBuilder, registroFilho);
            }
        }
    }

    public class RegistroK100 : Registro, IRegistroFilho
    {
        private IContabilStore _contabilStore;
        private readonly List<IRegistroFilho> _registroFilhos;

        #region [ Campos ]


        /// <summary>
        /// COD_PAIS holds 5 characters. Append pads the country value with leading zeros to fill
        /// them, so "12" becomes "00012".
        /// </summary>
        private readonly GaldeZa.DI.Sped.Campos.Alpha COD_PAIS = new GaldeZa.DI.Sped.Campos.Alpha("COD_PAIS", 5);
        private readonly GaldeZa.DI.Sped.Campos.Numerico EMP_COD = new GaldeZa.DI.Sped.Campos.Numerico("EMP_COD", 4, true);
        private readonly GaldeZa.DI.Sped.Campos.NumericoCodigoIdentificacao CNPJ = new GaldeZa.DI.Sped.Campos.NumericoCodigoIdentificacao("CNPJ", 8, true);
        private readonly GaldeZa.DI.Sped.Campos.Alpha NOME = new GaldeZa.DI.Sped.Campos.Alpha("NOME");
        private readonly GaldeZa.DI.Sped.Campos.Numerico PER_PART = new GaldeZa.DI.Sped.Campos.Numerico("PER_PART", 8, true, false, 4);
        private readonly GaldeZa.DI.Sped.Campos.Alpha EVENTO = new GaldeZa.DI.Sped.Campos.Alpha("EVENTO", 1);
        private readonly GaldeZa.DI.Sped.Campos.Numerico PER_CONS = new GaldeZa.DI.Sped.Campos.Numerico("PER_CONS", 8, true, false, 4);
        private readonly GaldeZa.DI.Sped.Campos.NumericoData DATA_INI_EMP = new GaldeZa.DI.Sped.Campos.NumericoData("DATA_INI_EMP ", true);
        private readonly GaldeZa.DI.Sped.Campos.NumericoData DATA_FIN_EMP = new GaldeZa.DI.Sped.Campos.NumericoData("DATA_FIN_EMP", true);

        #endregion


        public RegistroK100(IContabilStore contabilStore, List<IRegistroFilho> registroFilhos) : base("K100")
        {
            _contabilStore = contabilStore;
            _registroFilhos = registroFilhos;

            _registroFilhos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        private void AddFields()
        {
            AddField(COD_PAIS);
            AddField(EMP_COD);
            AddField(CNPJ);
            AddField(NOME);
            AddField(PER_PART);
            AddField(EVENTO);
            AddField(PER_CONS);
            AddField(DATA_INI_EMP);
            AddField(DATA_FIN_EMP);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // One K100 line is written per consolidated company, in store order, and its K110
            // children follow it directly. They get the company as the key, so they can select
            // only that company's events.
            foreach (var empresaConsolidada in _contabilStore.EmpresasConsolidadasK100)
            {
                COD_PAIS.Value = empresaConsolidada.Pais.PadLeft(5, '0');
                EMP_COD.Value = empresaConsolidada.CodigoDaEmpresa;
                CNPJ.Value = empresaConsolidada.Cnpj;
                NOME.Value = empresaConsolidada.NomeDaEmpresa;
                PER_PART.Value = empresaConsolidada.PercentualDeParticipacao;
                EVENTO.Value = empresaConsolidada.EventoSocietario;
                PER_CONS.Value = empresaConsolidada.PercentualDeConsolidacao;
                DATA_INI_EMP.Value = empresaConsolidada.DataInicial;
                DATA_FIN_EMP.Value = empresaConsolidada.DataFinal;

                AppendLine(stringBuilder);

                foreach (var registroFilho in _registroFilhos)
                {
                    registroFilho.Append(stringBuilder, empresaConsolidada);
                }
            }
        }

        /// <summary>
        /// This overload writes nothing; the output comes only from the params overload above.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
        }
    }

    public class RegistroK110 : Registro, IRegistroFilho
    {
        private IContabilStore _contabilStore;
        private readonly List<IRegistroFilho> _registrosFilhos;

        #region [ Campos ]

        private readonly GaldeZa.DI.Sped.Campos.Numerico EVENTO = new GaldeZa.DI.Sped.Campos.Numerico("EVENTO", 1, true);
        private readonly GaldeZa.DI.Sped.Campos.NumericoData DT_EVENTO = new GaldeZa.DI.Sped.Campos.NumericoData("DT_EVENTO", true);

        #endregion

        public RegistroK110(IContabilStore contabilStore, List<IRegistroFilho> registrosFilhos) : base("K110")
        {
            _contabilStore = contabilStore;
            _registrosFilhos = registrosFilhos;

            _registrosFilhos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        private void AddFields()
        {
            AddField(EVENTO);
            AddField(DT_EVENTO);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key must be a K100 consolidated company. With no key or a key of any other
            // type, the method returns and writes nothing.
            var empresaConsolidada = chaveRegistroSuperior.FirstOrDefault() as ConglomeradoEconomicoEmpresaConsolidadaK100;

            if(empresaConsolidada == null)
                return;

            
            // Events are matched by EmpresaConsolidadaId equal to the parent company's Id. A
            // company with no matching events gets no K110 lines and no K115 lines.
            foreach (var eventoSocietario in _contabilStore.ConglomeradoEconomicoEventoSocietarioK110s.Where(c => c.EmpresaConsolidadaId == empresaConsolidada.Id))
            {
                EVENTO.Value = eventoSocietario.Evento;
                DT_EVENTO.Value = eventoSocietario.DataDoEvento;

                AppendLine(stringBuilder);

                // Each event line is followed directly by its participant lines, with the event
                // passed as the key.
                foreach (var registroFilho in _registrosFilhos)
                {
                    registroFilho.Append(stringBuilder, eventoSocietario);
                }
            }         
        }

        /// <summary>
        /// This overload writes nothing; the output comes only from the params overload above.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
        }
    }


    public class RegistroK115 : Registro, IRegistroFilho
    {
        private IContabilStore _contabilStore;

        #region [ Campos ]

        private readonly GaldeZa.DI.Sped.Campos.Numerico EMP_COD_PART = new GaldeZa.DI.Sped.Campos.Numerico("EMP_COD_PART", 4, true);
        private readonly GaldeZa.DI.Sped.Campos.Numerico COND_PART = new GaldeZa.DI.Sped.Campos.Numerico("COND_PART", 1, true);
        private readonly GaldeZa.DI.Sped.Campos.Numerico PER_EVT = new GaldeZa.DI.Sped.Campos.Numerico("PER_EVT", 8, true, false, 4);

        #endregion

        public RegistroK115(IContabilStore contabilStore) : base("K115")
        {
            _contabilStore = contabilStore;
            AddField();
        }

        /// <summary>
        /// This parameterless AddField does not recurse, because each call inside passes a field
        /// and so binds to the base overload.
        /// </summary>
        private void AddField()
        {
            AddField(EMP_COD_PART);
            AddField(COND_PART);
            AddField(PER_EVT);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key must be a K110 corporate event; anything else, or no key, writes
            // nothing.
            var eventoSocietario = chaveRegistroSuperior.FirstOrDefault() as ConglomeradoEconomicoEventoSocietarioK110;

            if (eventoSocietario == null)
                return;

            
            // Participants are matched by EventoSocietarioId equal to the event's Id. ToList takes
            // a snapshot before any line is written.
            foreach (var empresaParticipante in _contabilStore.ConglomeradoEconomicoEmpresaParticipanteK115s.Where(c => c.EventoSocietarioId == eventoSocietario.Id).ToList())
            {
                EMP_COD_PART.Value = empresaParticipante.CodigoEmpresaParticipante;
                COND_PART.Value = empresaParticipante.CondicaoDaParticipacao;
                PER_EVT.Value = empresaParticipante.PercentualEnvolvido;

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
        }
    }
}
