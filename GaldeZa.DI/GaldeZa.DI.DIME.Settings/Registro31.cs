/*
 * Writes the lines of record code "31" under quadro 10 for specific debits, using only the
 * import-operation debit from IDimeStore. Append walks a fixed list of six debit types, but only
 * items 10 and 990 have a case. Both emit the same import debit when it is positive, so a debit of
 * 250.00 yields two lines carrying 250.00, and a zero or negative debit yields none. The shared
 * fields are fully set before each AppendLine call.
 */
using GaldeZa.DI.Sped;
using System.Collections.Generic;
using GaldeZa.DI.GIA.Campos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro31 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        /// <summary>
        /// Written into the quadro field of every line this record produces.
        /// </summary>
        private const string QUADRO = "10";
        private readonly Sped.Campos.Alpha _quadro = new Sped.Campos.Alpha("quadro", 2, false);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _item = new Sped.Campos.NumericoCodigoIdentificacao("item", 3, true);
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

        public enum DebitosEspecificosEnum
        {
            DebitoRelativoOperacoesImportacao = 10,
            DebitoRelativoAquisicoesAtacadistasOutrasUnidadesFederacao = 20,
            DebitoResponsabilidadeTributaria = 30,
            OutrosDebitosOcasiaoFatoGerador = 40,
            OutrosDebitosEventuais = 50,
            TotalDebitos = 990
        }

        public Registro31(IDimeStore dimeStore) : base("31")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        /// <summary>
        /// No movement check is made here; output depends only on the import debit being positive.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Types 20 through 50 match no case, so they write nothing.
            foreach (var tipoDebito in ObterTiposDeDebitos())
                switch (tipoDebito)
                {
                    case DebitosEspecificosEnum.DebitoRelativoOperacoesImportacao:
                        if (_dimeStore.DebitoOperacaoImportacao > 0)
                        {
                            _quadro.Value = QUADRO;
                            _item.Value = tipoDebito;
                            _valorTotal.Value = _dimeStore.DebitoOperacaoImportacao;
                            AppendLine(stringBuilder);
                        }
                        break;
                    case DebitosEspecificosEnum.TotalDebitos:
                        if (_dimeStore.DebitoOperacaoImportacao > 0)
                        {
                            _quadro.Value = QUADRO;
                            _item.Value = tipoDebito;
                            _valorTotal.Value = _dimeStore.DebitoOperacaoImportacao;
                            AppendLine(stringBuilder);
                        }
                        break;
                }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        /// <summary>
        /// List order is output order, so item 10 always comes before the total 990.
        /// </summary>
        private List<DebitosEspecificosEnum> ObterTiposDeDebitos()
        {
            return new List<DebitosEspecificosEnum>
            {
                DebitosEspecificosEnum.DebitoRelativoOperacoesImportacao,
                DebitosEspecificosEnum.DebitoRelativoAquisicoesAtacadistasOutrasUnidadesFederacao,
                DebitosEspecificosEnum.DebitoResponsabilidadeTributaria,
                DebitosEspecificosEnum.OutrosDebitosOcasiaoFatoGerador,
                DebitosEspecificosEnum.OutrosDebitosEventuais,
                DebitosEspecificosEnum.TotalDebitos
            };
        }
    }
}
