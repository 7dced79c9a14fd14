/*
 * Builds record "A", a long fixed sequence of typed fields written on one line, followed by the
 * lines of the movement records it owns. The constructor lays out the fields, fills values that
 * never change and registers the movement records as children, so GetSum counts them. Append later
 * reads the store for the entity, the signers, the ICMS and ICMS-ST summaries and the movements,
 * and fills the remaining fields. It then passes the movements to every child through AppendLine's
 * executeBefore hook. Values set only in the constructor stay as they are unless Append overwrites
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaTO;

public class SegmentoA : RegistroGiaTo
{
    /// <summary>
    /// Kept separately from Registros because Append must call each one with the movement list.
    /// Registros only lets GetSum count them.
    /// </summary>
    private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
    /// <summary>
    /// Source of every value written. It is read again on each Append call, so changes made after
    /// construction still reach the output.
    /// </summary>
    private readonly IGiaToStore _giaToStore;

    public SegmentoA(IGiaToStore giaToStore, List<IRegistroMovimentoGia> registroMovimentoGias) : base("A")
    {
        _giaToStore = giaToStore;
        _registroMovimentoGias = registroMovimentoGias;
        AddFields();
        SetCamposFixos();

        // Copies into a List of the interface type that AddRecords expects. A null list throws
        // here, before any child is registered.
        AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
    }

    #region Campos

    /// <summary>
    /// Declaration order does not matter for the output. The order of the AddField calls below sets
    /// the column layout of the line.
    /// </summary>
    private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
    private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
    private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
    private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
    private readonly NumericoCodigoIdentificacaoGiaSp _cnae = new NumericoCodigoIdentificacaoGiaSp("CNAE", 7, true);
    private readonly AlphaGiaSp _tipoEstabelecimento = new AlphaGiaSp("Estabelecimento", 1);
    private readonly AlphaGiaSp _portadorTare = new AlphaGiaSp("Tare", 1);
    private readonly AlphaGiaSp _tipoEscrituracao = new AlphaGiaSp("Escrituracao", 1);
    private readonly NumericoGiaSp _saldoInicial = new NumericoGiaSp("Inicial", 14, true, true);
    private readonly NumericoGiaSp _saldoFinal = new NumericoGiaSp("Final", 14, true, true);
    private readonly AlphaGiaSp _usuarioEcf = new AlphaGiaSp("Ecf", 1);
    private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("Cpf", 11, true);
    private readonly AlphaGiaSp _nomeDeclarante = new AlphaGiaSp("NomeDecla", 50);
    private readonly AlphaGiaSp _crcContabilista = new AlphaGiaSp("CRC", 10);
    private readonly AlphaGiaSp _ufContabilista = new AlphaGiaSp("UF", 2);
    private readonly AlphaGiaSp _nomeContabilista = new AlphaGiaSp("NomeContab", 50);
    private readonly AlphaGiaSp _telefoneContabilista = new AlphaGiaSp("Telefone",20);
    private readonly NumericoGiaSp _saidaDebitoImposto = new NumericoGiaSp("DebitoImposto", 14, true, true);
    private readonly NumericoGiaSp _saidaOutrosDebitos = new NumericoGiaSp("OutrosDebitos", 14, true, true);
    private readonly NumericoGiaSp _estornoCredito = new NumericoGiaSp("Estorno", 14, true, true);
    private readonly NumericoGiaSp _entradaCreditoImposto = new NumericoGiaSp("CreditoImposto", 14, true, true);
    private readonly NumericoGiaSp _outrosCreditosCreditoTransf = new NumericoGiaSp("OutrosCredito", 14, true, true);
    private readonly NumericoGiaSp _estornoDebito = new NumericoGiaSp("EstornoDebito", 14, true, true);
    private readonly NumericoGiaSp _saldoCredorPeriodoAnterior = new NumericoGiaSp("PeridoAnterior", 14, true, true);
    private readonly NumericoGiaSp _deducoes = new NumericoGiaSp("deducoes", 14, true, true);
    private readonly NumericoGiaSp _diferencialAliquotaRecolher = new NumericoGiaSp("DiferencialAliquot", 14, true, true);
    private readonly NumericoGiaSp _valorProdutos = new NumericoGiaSp("ValorMercadoria", 14, true, true);
    private readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("BaseIcms", 14, true, true);
    private readonly NumericoGiaSp _icmsSt = new NumericoGiaSp("IcmsSt", 14, true, true);
    private readonly NumericoGiaSp _valorIcms = new NumericoGiaSp("ValorIcms", 14, true, true);
    private readonly NumericoGiaSp _outrosCreditos = new NumericoGiaSp("OutrosCreditos", 14, true, true);
    private readonly AlphaGiaSp _numeroTare = new AlphaGiaSp("TARE", 20);
    private readonly AlphaGiaSp _versaoArquivo = new AlphaGiaSp("versao", 5);
    private readonly NumericoDataGiaRS _dataVencimentoTare = new NumericoDataGiaRS("DataTARE", true);
    private readonly NumericoGiaSp _diferencialAliquotaPeriodo = new NumericoGiaSp("AliquotaPerido", 14, true, true);
    private readonly NumericoGiaSp _difAliqRecolherTranspPeriodoAnt = new NumericoGiaSp("AliqRecolherTranspPeriodoAnt", 14, true, true);
    private readonly AlphaGiaSp _tipoArquivo = new AlphaGiaSp("TipoArquivo", 1);
    private readonly AlphaGiaSp _observacoes = new AlphaGiaSp("Observaçoes", 255);
    private readonly NumericoGiaSp _complementoAliquota = new NumericoGiaSp("ComplementoAliquota", 14, true, true);
    private readonly NumericoGiaSp _diferencialAliquota = new NumericoGiaSp("DiferencialAliquota", 14, true, true);
    private readonly AlphaGiaSp _mudancaDomicilio = new AlphaGiaSp("MudançaDomicilio", 1);
    private readonly NumericoGiaSp _ibgeMunicipioAnterior = new NumericoGiaSp("IBGE", 7, true, true, 0);
    private readonly NumericoDataGiaSp _dataInicialCidadeAtual = new NumericoDataGiaSp("DataInicialAtual", true);
    private readonly NumericoDataGiaSp _dataFinalCidadeAtual = new NumericoDataGiaSp("DataFinalAtual", true);
    private readonly NumericoDataGiaSp _dataInicialCidadeAnterior = new NumericoDataGiaSp("DataInicialAnte", true);
    private readonly NumericoDataGiaSp _dataFinalCidadeAnterior = new NumericoDataGiaSp("DataInicialAnte", true);

    #endregion

    #region Campo

    /// <summary>
    /// Adding, removing or reordering a call here shifts every later column of the line.
    /// </summary>
    private void AddFields()
    {
        AddField(_inscricaoEstadual);
        AddField(_vazio);
        AddField(_peridoReferencia);
        AddField(_retificacao);
        AddField(_cnae);
        AddField(_tipoEstabelecimento);
        AddField(_portadorTare);
        AddField(_tipoEscrituracao);
        AddField(_saldoInicial);
        AddField(_saldoFinal);
        AddField(_usuarioEcf);
        AddField(_cpf);
        AddField(_nomeDeclarante);
        AddField(_crcContabilista);
        AddField(_ufContabilista);
        AddField(_nomeContabilista);
        AddField(_telefoneContabilista);
        AddField(_saidaDebitoImposto);
        AddField(_saidaOutrosDebitos);
        AddField(_estornoCredito);
        AddField(_entradaCreditoImposto);
        AddField(_outrosCreditosCreditoTransf);
        AddField(_estornoDebito);
        AddField(_saldoCredorPeriodoAnterior);
        AddField(_deducoes);
        AddField(_diferencialAliquotaRecolher);
        AddField(_valorProdutos);
        AddField(_baseIcms);
        AddField(_icmsSt);
        AddField(_valorIcms);
        AddField(_outrosCreditos);
        AddField(_numeroTare);
        AddField(_versaoArquivo);
        AddField(_dataVencimentoTare);
        AddField(_diferencialAliquotaPeriodo);
        AddField(_difAliqRecolherTranspPeriodoAnt);
        AddField(_tipoArquivo);
        AddField(_observacoes);
        AddField(_complementoAliquota);
        AddField(_diferencialAliquota);
        AddField(_mudancaDomicilio);
        AddField(_ibgeMunicipioAnterior);
        AddField(_dataInicialCidadeAtual);
        AddField(_dataFinalCidadeAtual);
        AddField(_dataInicialCidadeAnterior);
        AddField(_dataFinalCidadeAnterior);

    }

    /// <summary>
    /// Runs once, from the constructor; Append does not call it again. The zeroed amounts here are
    /// what gets written whenever Append leaves them alone, for example the ST fields when no "TO"
    /// summary exists.
    /// </summary>
    private void SetCamposFixos()
    {
        _versaoArquivo.Value = "10.00";
        _saidaOutrosDebitos.Value = 0m;
        _outrosCreditosCreditoTransf.Value = 0m;
        _saldoCredorPeriodoAnterior.Value = 0m;
        _deducoes.Value = 0m;
        _diferencialAliquotaRecolher.Value = 0m;
        _diferencialAliquotaPeriodo.Value = 0m;
        _difAliqRecolherTranspPeriodoAnt.Value = 0m;
        _complementoAliquota.Value = 0m;
        _diferencialAliquota.Value = 0m;
        _saldoInicial.Value = 0m;
        _saldoFinal.Value = 0m;
        _observacoes.Value = string.Empty;
        _ibgeMunicipioAnterior.Value = 0m;

        _dataInicialCidadeAtual.Value = null;
        _dataFinalCidadeAtual.Value = null;
        _dataInicialCidadeAnterior.Value = null;
        _dataFinalCidadeAnterior.Value = null;

        _valorProdutos.Value = 0m;
        _baseIcms.Value = 0m;
        _icmsSt.Value = 0m;
        _valorIcms.Value = 0m;
        _outrosCreditos.Value = 0m;

        // An enum value other than these three leaves the field unassigned.
        switch (_giaToStore.TipoEstabelecimentoGiaToEnum)
        {
            case TipoEstabelecimentoGiaToEnum.Filial:
                _tipoEstabelecimento.Value = "F";
                break;
            case TipoEstabelecimentoGiaToEnum.Matriz:
                _tipoEstabelecimento.Value = "M";
                break;
            case TipoEstabelecimentoGiaToEnum.Unico:
                _tipoEstabelecimento.Value = "U";
                break;
        }

        _portadorTare.Value = _giaToStore.PortadorTare ? "S" : "N";
        // Every type other than Fiscal is written as "C".
        _tipoEscrituracao.Value = _giaToStore.TipoEscrituracaoGiaToEnum == TipoEscrituracaoGiaToEnum.Fiscal ? "F" : "C";
        _usuarioEcf.Value = _giaToStore.UsuarioEcf ? "S" : "N";
        _mudancaDomicilio.Value = _giaToStore.MudancaDomicilio ? "S" : "N";
        _numeroTare.Value = _giaToStore.NumeroTare;

        // A store that never set the date holds DateTime's default. That compares equal to this
        // parsed value, so the field gets null instead of that date.
        if (_giaToStore.DataVencimentoTare == DateTime.Parse("01/01/0001"))
            _dataVencimentoTare.Value = null;
        else
            _dataVencimentoTare.Value = _giaToStore.DataVencimentoTare;

    }

    public override void Append(IStringBuilder stringBuilder)
    {
        var entidade = _giaToStore.Entidade;

        // The registration is written with its symbols stripped by NoSimbols.
        _inscricaoEstadual.Value = entidade.IE.NoSimbols();
        _vazio.Value = string.Empty;
        _peridoReferencia.Value = _giaToStore.DataReferencia;
        _retificacao.Value = 0m;
        // A null or empty CNAE is written as "0" rather than left blank.
        _cnae.Value = string.IsNullOrEmpty(entidade.CnaeId) ? "0" : entidade.CnaeId;
        // The marker is "E" only when the entity's CNAE string equals the store's fuel-retail
        // CNAE; otherwise it is empty.
        _tipoArquivo.Value = _giaToStore.CnaeComercioVarejistaCombustivel == entidade.CnaeId? "E" : string.Empty;

        // Responsavel
        var contabilista = _giaToStore.Contabilista;
        var responsavel = _giaToStore.Responsavel;

        _cpf.Value = responsavel.CPF;
        _nomeDeclarante.Value = responsavel.Nome;
        _crcContabilista.Value = contabilista.Crc.SomenteNumeros();
        _ufContabilista.Value = contabilista.Uf;
        _nomeContabilista.Value = contabilista.Nome;
        _telefoneContabilista.Value = contabilista.Fone;

        var movimentos = _giaToStore.Movimentos;

        if (_giaToStore.TipoGiaToEnum == TipoGiaToEnum.Simples)
        {
            // Replacing the movements with an empty collection makes the ST product and base sums
            // zero and gives the children nothing to write.
            movimentos = []; //Não envia movimentos
       }

        // Each matching summary overwrites the same five fields, so with several "TO" entries only
        // the last one's values are written. The two movement sums do not depend on the summary,
        // so they are the same on every pass.
        foreach (var apuracao in _giaToStore.ResumoApuracaoIcmsSt.Where(c => c.UF == "TO").ToList())
        {
            //Gias_ST_335 - Campo 3 - Ajuste no campo: ValorMercadoria
            _valorProdutos.Value =  movimentos.SomenteSaidasInternas().Where(c=> c.ValorIcmsSt>0).Sum(c => c.ValorMercadoria);
            // Only internal outgoing movements that carry ST tax count. A movement with
            // ValorIcmsSt of 0 adds nothing even when BaseIcmsSt is set.
            _baseIcms.Value = movimentos.SomenteSaidasInternas().Where(c => c.ValorIcmsSt > 0).Sum(c => c.BaseIcmsSt);
            _icmsSt.Value = apuracao.ValorDebitoMovFiscal;
            _valorIcms.Value = apuracao.ValorCreditoMovFiscal;
            // Example: returns 10, credit adjustment 5, debit reversal 2 and document credit
            // adjustment 3 give 20.
            _outrosCreditos.Value = apuracao.ValorDevolucoes + apuracao.ValorAjusteCredito + apuracao.ValorEstornoDebito + apuracao.ValorAjusteCreditoDocFiscal;
        }

        //Gias_ST_350 - Campo 14 - Ajuste no campo: DebitoImposto
        _saidaDebitoImposto.Value = _giaToStore.ResumoApuracaoIcms.ValorDebitoMovFiscal;
        // These own-ICMS fields are filled on every call, with or without "TO" ST summaries.
        _estornoCredito.Value = _giaToStore.ResumoApuracaoIcms.ValorEstornoCredito;
        _entradaCreditoImposto.Value = _giaToStore.ResumoApuracaoIcms.ValorCreditoMovFiscal;
        _estornoDebito.Value = _giaToStore.ResumoApuracaoIcms.ValorEstornoDebito;
        _saldoCredorPeriodoAnterior.Value = _giaToStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior;

        // Materialised once, so every child gets the same list and the source is not enumerated
        // again for each child.
        var movimentosR = movimentos.ToList();
        // The children write into the side builder first. AppendLine then writes this record's
        // line and places their lines right after it, counting "A" once.
        AppendLine(stringBuilder, builder => { _registroMovimentoGias.ForEach(c => c.Append(builder, movimentosR));});
    }

    #endregion
}
