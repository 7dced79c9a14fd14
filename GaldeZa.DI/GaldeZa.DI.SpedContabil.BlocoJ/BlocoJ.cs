/*
 * Builds block J of the accounting SPED output as a fixed tree of records that write themselves
 * into a shared string builder. BlocoJ lists the J001 opening record and the J990 record. J001
 * owns J005 and J900, and J005 owns J100, J150, J210 and J800. When J001 is appended it writes its
 * own movement-indicator line and then asks each child to append, in the order they were
 * registered. J005 writes one line per qualifying accounting period and then drives its four
 * children with that period's start and end dates, so their output follows each J005 line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    internal class BlocoJ : Bloco
    {
        public BlocoJ(IContabilStore contabilStore)
        {
            // J990 is handed the J001 instance, so J001 has to be built first.
            var registroJ001 = new RegistroJ001(contabilStore);
            var registroJ990 = new RegistroJ990(registroJ001);

            // List order is output order: the whole J001 subtree is written before J990.
            Registros = new List<IRegistro>
            {
                registroJ001,
                registroJ990,
            };
        }
    }

    public class RegistroJ001 : RegistroAbertura
    {
        private readonly IContabilStore _contabilStore;

        public RegistroJ001(IContabilStore contabilStore)
            : base("J001")
        {
            _contabilStore = contabilStore;

            // Children are registered in the order they are written later: J005 first, then J900.
            AddRecords();
        }

        private void AddRecords()
        {
            AddRecord(new RegistroJ005(_contabilStore));
            AddRecord(new RegistroJ900(_contabilStore));
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The log name uses the first character of the record code, so a code of "J001" gives
            // "BLOCO J".
            var log = LogFactory.GetLog($"BLOCO {_registro.Value.ToString()[0]}");
            log.Info("Inicio de Abertura");
            // The indicator line is written before any child, and each child is appended without
            // an upper-record key.
            AppendLineIndicadorMovimento(stringBuilder, 0);
            foreach (var registro in Registros)
            {
                log.Info($"[{registro.NumeroRegistro}] Inicio");
                registro.Append(stringBuilder);
                log.Info($"[{registro.NumeroRegistro}] Fim");
            }
            log.Info("Final de Abertura");
        }
    }

    public class RegistroJ005 : Registro
    {
        private int IDDre;
        private int IDBalanco;
        private RegistroJ100 RegistroJ100;
        private RegistroJ150 RegistroJ150;
        private RegistroJ210 RegistroJ210;
        private RegistroJ800 RegistroJ800;
        private IContabilStore _contabilStore;

        #region Campos

        private readonly NumericoData DT_INI = new NumericoData("DT_INI", true);
        private readonly NumericoData DT_FIN = new NumericoData("DT_FIN", true);
        private readonly Numerico ID_DEM = new Numerico("ID_DEM", 1, true);
        private readonly Alpha CAB_DEM = new Alpha("CAB_DEM", 255);

        #endregion Campos

        public RegistroJ005(IContabilStore contabilStore)
            : base("J005")
        {
            _contabilStore = contabilStore;
            // Both model IDs are read once here. The early exit in Append uses these copies, while
            // the per-child checks reread the parameter object.
            IDDre = contabilStore.ParametroSpedContabil.IDDre;
            IDBalanco = contabilStore.ParametroSpedContabil.IDBalanco;

            // Children are kept in fields as well as registered, because Append calls each one
            // directly with the dates of a period.
            AddRecords();
            AddFields();
        }

        private void AddRecords()
        {
            RegistroJ100 = new RegistroJ100(_contabilStore);
            RegistroJ150 = new RegistroJ150(_contabilStore);
            RegistroJ210 = new RegistroJ210(_contabilStore);
            RegistroJ800 = new RegistroJ800(_contabilStore);
            AddRecord(RegistroJ100);
            AddRecord(RegistroJ150);
            AddRecord(RegistroJ210);
            AddRecord(RegistroJ800);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With neither a balance sheet model nor an income-statement model set, nothing is
            // written: no J005 line and no child records.
            if (IDDre == 0 && IDBalanco == 0)
                return;

            if (_contabilStore.FormaDaEscrituracaoContabil == 3)
                return;

            var dataInicial = _contabilStore.DataInicial;

            foreach (var periodo in _contabilStore.PeriodosContabeis)
            {
                // The no-result-transactions flag only counts for the period that ends on the
                // store's final date. That lets the last period be written even without a closing
                // entry.
                bool semTransacoesDeResultado = _contabilStore.ParametroSpedContabil.SemTransacoesDeResultado &&
                                                _contabilStore.DataFinal == periodo.DataFinal;

                // Skipped periods are not lost. dataInicial stays where it is, so their range
                // folds into the next period that is written. Example: start 1 Jan, periods ending
                // 31 Mar (no closing) and 30 Jun (closing) give one J005 line covering 1 Jan to 30
                // Jun.
                if (_contabilStore.ExisteEncerramento(periodo) || semTransacoesDeResultado)
                {
                    SetFields(dataInicial, periodo.DataFinal);

                    AppendLine(stringBuilder);
                    // J100, J210 and J800 depend on the balance model and J150 on the
                    // income-statement model. Each one gets the same date range as the J005 line
                    // above it.
                    if(_contabilStore.ParametroSpedContabil.IDBalanco != 0)
                    {
                        RegistroJ100.SetPeriodos(dataInicial, periodo.DataFinal);
                        RegistroJ100.Append(stringBuilder);
                    }
                    if (_contabilStore.ParametroSpedContabil.IDDre != 0)
                    {
                        RegistroJ150.SetPeriodos(dataInicial, periodo.DataFinal);
                        RegistroJ150.Append(stringBuilder);
                    }
                    if (_contabilStore.ParametroSpedContabil.IDBalanco != 0)
                    {
                        RegistroJ210.SetPeriodos(dataInicial, periodo.DataFinal);
                        RegistroJ210.Append(stringBuilder);
                    }
                    if (_contabilStore.ParametroSpedContabil.IDBalanco != 0)
                    {
                        RegistroJ800.SetPeriodos(dataInicial, periodo.DataFinal);
                        RegistroJ800.Append(stringBuilder);
                    }
                    
                    // The next written range starts the day after this period ends, so 30 Jun
                    // gives 1 Jul.
                    dataInicial = periodo.DataFinal.AddDays(1);
                }
            }
        }

        private void SetFields(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            // Every J005 line gets the same fixed demonstration identifier and an empty header;
            // only the two dates change.
            DT_INI.Value = dataInicial;
            DT_FIN.Value = dataFinal;
            ID_DEM.Value = 1;
            CAB_DEM.Value = string.Empty;
        }

        private void AddFields()
        {
            AddField(DT_INI);
            AddField(DT_FIN);
            AddField(ID_DEM);
            AddField(CAB_DEM);

        }
    }
}
