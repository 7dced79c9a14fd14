/*
 * Builds the single type 0110 identification line. The constructor sets the fixed values,
 * including the reference month read from the store's DataFinal at that moment. The two-argument
 * Append fills the IE, the representative and accountant contacts, and the prior balances and
 * observations from the store. It zeros the SCE amounts, derives four no-movement flags from the
 * movement list and writes one line. The parameterless override writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroIdentificador : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        /// <summary>
        /// The store is read both in the constructor and in Append, so it must already hold
        /// DataFinal when this record is built.
        /// </summary>
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _ie = new NumericoCodigoIdentificacaoGiaSp("IE", 8, true);
        private readonly NumericoAnoMes _anoMesReferencia = new NumericoAnoMes("Data", isMandatory: true);
        private readonly AlphaGiaSp _retificadora = new AlphaGiaSp("Retificadora", 1);
        private readonly AlphaGiaSp _periodicidade = new AlphaGiaSp("Periodo", 1);
        private readonly AlphaGiaSp _nomeRepresentante = new AlphaGiaSp("Nome", 64);
        private readonly AlphaGiaSp _dddRepresentante = new AlphaGiaSp("DDDRepresentante", 4);
        private readonly AlphaGiaSp _foneRepresentante = new AlphaGiaSp("foneRep", 8);
        private readonly AlphaGiaSp _nomeContador = new AlphaGiaSp("nomeContador", 64);
        private readonly AlphaGiaSp _emailContador = new AlphaGiaSp("email", 40);
        private readonly AlphaGiaSp _dddContador = new AlphaGiaSp("DddContador", 4);
        private readonly AlphaGiaSp _foneContador = new AlphaGiaSp("fone", 8);
        private readonly NumericoGiaSp _valorSaldoAnterior = new NumericoGiaSp("Valor do Saldo Anterior", 15, true, true, 2);
        private readonly NumericoGiaSp _valorSaldoAnteriorSt = new NumericoGiaSp("Valor do Saldo Anterior ST", 15, true, true, 2);
        private readonly AlphaGiaSp _observacao = new AlphaGiaSp("Observacao", 255);
        private readonly AlphaGiaSp _observacaoSt = new AlphaGiaSp("Observacao ST", 255);
        private readonly NumericoGiaSp _valorSaldoAnteriorSCE = new NumericoGiaSp("Valor do Saldo Anterior SCE", 15, true, true, 2);
        private readonly NumericoGiaSp _valorCreditoEnergiaSCE = new NumericoGiaSp("Valor do Crédito de Energia SCE", 15, true, true, 2);
        private readonly NumericoGiaSp _valorEstornoProvisaoSCE = new NumericoGiaSp("Valor do Estorno de Provisão SCE", 15, true, true, 2);
        private readonly NumericoGiaSp _valorProvisaoSCE = new NumericoGiaSp("Valor de Provisão SCE", 15, true, true, 2);
        private readonly AlphaGiaSp _indSemMovOpeProprias = new AlphaGiaSp("indSemMovOpeProprias", 1);
        private readonly AlphaGiaSp _indSemMovSt = new AlphaGiaSp("indSemMovSt", 1);
        private readonly AlphaGiaSp _indSemOutrosIcms = new AlphaGiaSp("indSemMovOutrosIcms", 1);
        private readonly AlphaGiaSp _indSemMovManaus = new AlphaGiaSp("indSemMovManaus", 1);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 14);

        public RegistroIdentificador(IGiaRjStore giaRjStore) : base("0110")
        {
            _giaRjStore = giaRjStore;
            AddFields();
            SetCamposFixos();
        }

        private void SetCamposFixos()
        {
            _identificador.Value = 2;
            _retificadora.Value = "N";
            _periodicidade.Value = "M";
            // The reference month is read once, at construction. Append does not refresh it, so a
            // later change to the store's DataFinal does not reach the line.
            _anoMesReferencia.Value = _giaRjStore.DataFinal;
        }

        private void AddFields()
        {
            AddField(_identificador);
            AddField(_ie);
            AddField(_anoMesReferencia);
            AddField(_retificadora);
            AddField(_periodicidade);
            AddField(_nomeRepresentante);
            AddField(_dddRepresentante);
            AddField(_foneRepresentante);
            AddField(_nomeContador);
            AddField(_emailContador);
            AddField(_dddContador);
            AddField(_foneContador);
            AddField(_valorSaldoAnterior);
            AddField(_valorSaldoAnteriorSt);
            AddField(_observacao);
            AddField(_observacaoSt);
            AddField(_valorSaldoAnteriorSCE);
            AddField(_valorCreditoEnergiaSCE);
            AddField(_valorEstornoProvisaoSCE);
            AddField(_valorProvisaoSCE);
            AddField(_indSemMovOpeProprias);
            AddField(_indSemMovSt);
            AddField(_indSemOutrosIcms);
            AddField(_indSemMovManaus);
            AddField(_filler);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
        }
        
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Entidade, Responsavel, Contabilistas and both summary objects are dereferenced
            // directly. Each must be non-null when Append runs, or a NullReferenceException is
            // thrown.
            var entidade = _giaRjStore.Entidade;
            _ie.Value = entidade.IE;
            var responsavel = _giaRjStore.Responsavel;
            _nomeRepresentante.Value = responsavel.Nome;
            _dddRepresentante.Value = responsavel.FoneDDD;
            _foneRepresentante.Value = responsavel.Fone;
            
            var contador = _giaRjStore.Contabilistas;
            _nomeContador.Value = contador.Nome;
            _emailContador.Value = contador.Email;
            _dddContador.Value = contador.FoneDDD;
            _foneContador.Value = contador.Fone;
            
            // The own-operation and ST summaries fill separate balance and observation fields,
            // each from the ValorSaldoCredorAnterior and Observacao of its own summary.
            var apuracaoIcms = _giaRjStore.ResumoApuracaoIcms;
            _valorSaldoAnterior.Value = apuracaoIcms.ValorSaldoCredorAnterior;
            _observacao.Value = apuracaoIcms.Observacao;
            var apuracaoIcmsSt = _giaRjStore.ResumoApuracaoIcmsSt;
            _valorSaldoAnteriorSt.Value = apuracaoIcmsSt.ValorSaldoCredorAnterior;
            _observacaoSt.Value = apuracaoIcmsSt.Observacao;
            
            // The four SCE amounts are always written as zero, whatever the store holds.
            _valorSaldoAnteriorSCE.Value = 0m;
            _valorCreditoEnergiaSCE.Value = 0m;
            _valorEstornoProvisaoSCE.Value = 0m;
            _valorProvisaoSCE.Value = 0m;

            // Each flag is "N" when at least one movement passes its filter and "S" when none
            // does, so an empty list gives "S" in all four. For example, if the only movement has
            // ValorIcmsSt 12.50 and ValorIcmsOutras 0, indSemMovSt becomes "N" and
            // indSemOutrosIcms becomes "S".
            var movs = movimentos;
            // Only own-issued movements with a positive ValorContabil count here. A zero or
            // negative book value leaves the flag at "S".
            var opePropria = movimentos.EmissaoPropria().Where(c => c.ValorContabil > 0);
            _indSemMovOpeProprias.Value = opePropria.Any() ? "N" : "S";
            var somenteSt = movs.Where(c => c.ValorIcmsSt > 0);
            _indSemMovSt.Value = somenteSt.Any() ? "N" : "S";
            var outrasIcms = movs.Where(c => c.ValorIcmsOutras > 0);
            _indSemOutrosIcms.Value = outrasIcms.Any() ? "N" : "S";
            // The two extension filters are chained, so a movement must pass both to set the
            // Manaus flag to "N".
            var manaus = movs.SomenteSaidasInterestaduais().SomenteZonaFrancaComRegistro();
            _indSemMovManaus.Value = manaus.Any() ? "N" : "S";

            // The line is written once per call, after every field has been assigned.
            AppendLine(stringBuilder);
        }
    }
}
