/*
 * Writes record 0000 by copying header values from an IContribStore into thirteen field objects,
 * emitting one line, then the lines of its child records. The constructor registers the fields and
 * attaches a Registro0001 that shares the store and a Registro0990 that is given this record. Each
 * Append reloads the fields from the store through SetCampos, so the store must be filled before
 * Append, and later changes appear on the next call.
 */
using System.Linq;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    internal class Registro0000 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _codigoVersao = new NumericoCodigoIdentificacao("COD_VER", 3, true);
        private readonly Numerico _tipoEscrituracao = new Numerico("TIPO_ESCRIT", 1, true);
        private readonly Numerico _indicardorSituacaoEspecial = new Numerico("IND_SIT_ESP", 1);
        private readonly Alpha _numeroReciboAnterior = new Alpha("NUM_REC_ANTERIOR", 100);
        private readonly NumericoData _dataInicio = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);
        private readonly Alpha _nome = new Alpha("NOME", 100, false, true);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Alpha _uf = new Alpha("UF", 2, true, true);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7, true);
        private readonly Alpha _suframa = new Alpha("SUFRAMA", 9);
        private readonly NumericoCodigoIdentificacao _indicadorNatureza = new NumericoCodigoIdentificacao("IND_NAT_PJ", 2);
        private readonly Numerico _indicadorAtividade = new Numerico("IND_ATIV", 1, true);

        public Registro0000(IContribStore storeContrib) : base("0000")
        {
            _storeContrib = storeContrib;
            AddFields();
            // Append writes these children by walking Registros after this record's own line.
            AddRecord(new Registro0001(storeContrib));
            // The closing record receives this record, not the store.
            AddRecord(new Registro0990(this));
        }

        private void AddFields()
        {
            AddField(_codigoVersao);
            AddField(_tipoEscrituracao);
            AddField(_indicardorSituacaoEspecial);
            AddField(_numeroReciboAnterior);
            AddField(_dataInicio);
            AddField(_dataFinal);
            AddField(_nome);
            AddField(_cnpj);
            AddField(_uf);
            AddField(_codigoMunicipio);
            AddField(_suframa);
            AddField(_indicadorNatureza);
            AddField(_indicadorAtividade);
        }

        /// <summary>
        /// The key arguments are ignored, and children are appended with no key.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // AppendLine writes from the current field values, so they are loaded first.
            SetCampos();
            AppendLine(stringBuilder);
            foreach (IRegistro registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        private void SetCampos()
        {
            _codigoVersao.Value = _storeContrib.VersaoLayout;

            _tipoEscrituracao.Value = _storeContrib.Finalidade.To<short>();

            // None leaves IND_SIT_ESP without a value instead of writing the enum.
            if (_storeContrib.IndicadorSituacao == IndicadorSituacaoEspecialEnum.None)
                _indicardorSituacaoEspecial.Value = null;
            else
                _indicardorSituacaoEspecial.Value = _storeContrib.IndicadorSituacao;

            _numeroReciboAnterior.Value = _storeContrib.NumeroReciboAnterior;

            _dataInicio.Value = _storeContrib.DataInicio;
            _dataFinal.Value = _storeContrib.DataFinal;

            // SingleOrDefault throws if two establishments share the EntidadeId code. If none
            // matches, a new Estabelecimento supplies its default values instead of failing.
            // Example: with codes 1 and 2 and EntidadeId 2, the second is picked; EntidadeId 3
            // falls back to the new object.
            var estabelecimento = _storeContrib.Estabelecimentos.SingleOrDefault(c => c.Codigo == _storeContrib.EntidadeId) ??
                                  new Estabelecimento();

            _nome.Value = estabelecimento.Nome;
            _cnpj.Value = estabelecimento.Cnpj;
            _uf.Value = estabelecimento.UF;
            _codigoMunicipio.Value = estabelecimento.CodigoMunicipio;
            _suframa.Value = estabelecimento.Suframa;

            // Enum indicators are converted to short, as TIPO_ESCRIT is.
            _indicadorNatureza.Value = _storeContrib.IndicadorNatureza.To<short>();
            _indicadorAtividade.Value = _storeContrib.IndicadorAtividade.To<short>();
        }
    }
}
