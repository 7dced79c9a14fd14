/*
 * Writes one "O" line for each movimento in the shared IDdsStore. Each line describes a service
 * document: its participant, identifiers, dates, values and ISS retention. A local counter numbers
 * the lines from 1 and fills both the line sequence and the receipt sequence. Append resets the O
 * count, increments it and the total once per movimento, and finally sets the O count to the
 * counter. Child records are appended after every O line.
 */
using LinqToDB.Common;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DDS.Campos;
using GaldeZa.DI.DDS.Layout;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DDS.Registros
{
  public class RegistroO : RegistroDds
  {
    private readonly IDdsStore _ddsStore;

    private readonly NumericoDac _sequencial = new("Sequencial", 6, true, true);
    private readonly AlphaDac _razaoSocial = new("Razão Social", 55);
    private readonly AlphaDac _endereco = new("Endereço", 35);
    private readonly AlphaDac _numero = new("Número", 5);
    private readonly AlphaDac _complemento = new("Complemento", 12);
    private readonly AlphaDac _bairro = new("Bairro/Distrito", 19);
    private readonly AlphaDac _municipio = new("Municipio", 25);
    private readonly AlphaDac _estado = new("Estado", 2);
    private readonly AlphaCep _cep = new("CEP", 9);
    private readonly AlphaDac _cpfCnpj = new("Cpf/Cnpj", 20);
    private readonly AlphaDac _tipoDocumento = new("Tipo Documento", 1);
    private readonly AlphaDac _serie = new("Serie", 2);
    private readonly AlphaDac _subSerie = new("Sub Serie", 3);
    private readonly AlphaDac _numeroNota = new("número da Nota", 14);
    private readonly NumericoDataDes _dataEmissao = new("Data de Emissão", true, 8);
    private readonly NumericoDataDes _dataPagamento = new("Data de Pagamento", true, 8);
    private readonly AlphaDac _inscricaoMunicipal = new("Incrição Municipal", 7);
    private readonly NumericoDac _valorDoServico = new("Valor do Serviço", 11, true, true, 2);
    private readonly NumericoDac _valorDaAliquota = new("Valor da Aliquota", 4, true, true, 2);
    private readonly NumericoDac _valorDaBaseCalculo = new("Base de Calculo", 11, true, true, 2);
    private readonly NumericoDac _valorDoIssRetido = new("IssRetido", 11, true, true, 2);
    private readonly AlphaDac _retido = new("Retido", 1);
    private readonly NumericoDac _sequencialRecibo = new("Sequencial Recibo", 6, true, true);
    private readonly AlphaDac _codigoBaseLegal = new("Codigo Base Legal", 5);

    public RegistroO(IDdsStore ddsStore) : base("O")
    {
      AddFieldS();
      _ddsStore = ddsStore;
    }

    void AddFieldS()
    {
      AddField(_sequencial);
      AddField(_razaoSocial);
      AddField(_endereco);
      AddField(_numero);
      AddField(_complemento);
      AddField(_bairro);
      AddField(_municipio);
      AddField(_estado);
      AddField(_cep);
      AddField(_cpfCnpj);
      AddField(_tipoDocumento);
      AddField(_serie);
      AddField(_subSerie);
      AddField(_numeroNota);
      AddField(_dataEmissao);
      AddField(_dataPagamento);
      AddField(_inscricaoMunicipal);
      AddField(_valorDoServico);
      AddField(_valorDaAliquota);
      AddField(_valorDaBaseCalculo);
      AddField(_valorDoIssRetido);
      AddField(_retido);
      AddField(_sequencialRecibo);
      AddField(_codigoBaseLegal);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      var movimentos = _ddsStore.Movimentos;

      // The counter starts at 0 and is incremented before use, so the first line is numbered 1;
      // three movimentos give 1, 2 and 3.
      var sequencial = 0;

      // Resetting here makes the O count reflect only this call, while the total keeps earlier
      // records' counts.
      _ddsStore.QuantidadeRegistrosO = 0;
      foreach (var movimento in movimentos)
      {
        sequencial++;
        _ddsStore.QuantidadeRegistros++;
        _ddsStore.QuantidadeRegistrosO++;

        _sequencial.Value = sequencial;
        _razaoSocial.Value = movimento.Participante.Nome; 
        _endereco.Value = movimento.Participante.Endereco; 
        _numero.Value = movimento.Participante.Numero; 
        _complemento.Value = movimento.Participante.Complemento; 
        _bairro.Value = movimento.Participante.Bairro; 
        _municipio.Value = movimento.Participante.NomeMunicipio; 
        _estado.Value = movimento.Participante.State; 
        _cep.Value = movimento.Participante.Cep; 
        // The participant's CPF is preferred, and a null or empty CPF writes the participant's
        // CNPJ. RegistroE, by contrast, reads Cpf and Cnpj from the grouping itself.
        _cpfCnpj.Value = movimento.Participante.Cpf.IsNullOrEmpty()? movimento.Participante.Cnpj.NoSimbols() : movimento.Participante.Cpf.NoSimbols(); 
        // Every O line is written with the fixed document type "N".
        _tipoDocumento.Value = "N";
        _serie.Value = movimento.SeriesStr; 
        _subSerie.Value = movimento.SubStr;
        // The note number comes from SerialNfse; series and sub-series come from SeriesStr and
        // SubStr.
        _numeroNota.Value = movimento.SerialNfse;
        // The issue date comes from DataEntradaSaida and the payment date from DocDueDate.
        _dataEmissao.Value = movimento.DataEntradaSaida; 
        _dataPagamento.Value = movimento.DocDueDate;
        _inscricaoMunicipal.Value = movimento.Participante.Im.NoSimbols(); 
        // The service value is taken from ValorMercadoria.
        _valorDoServico.Value = movimento.ValorMercadoria;
        // A positive ValorIssRetido switches the aliquot and base to the retained-ISS values and
        // sets Retido to "S". Zero or a negative value keeps AliqIssValor and ValorBaseIss and
        // writes "N". For example, ValorIssRetido 0 writes ValorBaseIss as the base, 0 as the
        // retained ISS, and "N".
        _valorDaAliquota.Value = movimento.ValorIssRetido > 0 ? movimento.AliqIssRetido: movimento.AliqIssValor;
        _valorDaBaseCalculo.Value = movimento.ValorIssRetido > 0 ? movimento.BaseIssRetido : movimento.ValorBaseIss;
        _valorDoIssRetido.Value = movimento.ValorIssRetido;
        _retido.Value = movimento.ValorIssRetido > 0 ? "S" : "N";
        // The receipt sequence repeats the line sequence, so both fields carry the same number on
        // each line.
        _sequencialRecibo.Value = sequencial;
        _codigoBaseLegal.Value = movimento.CodigoAuxiliar;
        AppendLine(stringBuilder);
      }

      // After the loop the counter equals the number of movimentos, the same value the increments
      // reached; three movimentos give 3, and an empty list gives 0.
      _ddsStore.QuantidadeRegistrosO = sequencial;

      // Child records are appended once, after all O lines, and even when there were no
      // movimentos.
      foreach (var registro in Registros)
      {
        registro.Append(stringBuilder);
      }
    }
  }
}
