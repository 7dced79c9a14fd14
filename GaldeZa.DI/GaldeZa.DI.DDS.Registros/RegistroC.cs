/*
 * Writes one "C" line describing the filing establishment and its accountant. The data comes from
 * the Estabelecimento, Contabilista and DdsRegistroA held in the shared IDdsStore. Append adds one
 * to both the store's total count and its C count, fills sixteen fields, writes the line and then
 * appends each child record. Because the counts are increments, calling Append twice on the same
 * store counts the C record twice.
 */
using LinqToDB.Common;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DDS.Campos;
using GaldeZa.DI.DDS.Layout;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DDS.Registros
{
  public class RegistroC : RegistroDds
  {
    private readonly IDdsStore _ddsStore;

    private readonly AlphaDac _razaoSocial = new("Razão Social", 55);
    private readonly AlphaDac _endereco = new("Endereço", 35);
    private readonly AlphaDac _numero = new("Número", 5);
    private readonly AlphaDac _complemento = new("Complemento", 12);
    private readonly AlphaDac _bairro = new("Bairro/Distrito", 19);
    private readonly AlphaCep _cep = new("CEP", 9);
    private readonly AlphaDac _cnpj = new("Cnpj", 14);
    private readonly AlphaDac _dddTelefone = new("DDD Telefone", 2);
    private readonly AlphaDac _telefone = new("Telefone", 8);
    private readonly AlphaDac _dddFax = new("DDD Fax", 2);
    private readonly AlphaDac _fax = new("Fax", 8);
    private readonly AlphaDac _responsavelNome = new("Nome do Responsável", 55);
    private readonly AlphaDac _responsavelCpfCnpj = new("CPF/CNPJ Responsável", 14);
    private readonly AlphaDac _responsavelEmail = new("Email Responsável", 35);
    private readonly AlphaDac _responsavelCrc = new("CRC do Responsável", 7);
    private readonly AlphaDac _tipoServico = new("Tipo de Serviço", 1);

    public RegistroC(IDdsStore ddsStore) : base("C")
    {
      AddFieldS();
      _ddsStore = ddsStore;
    }

    void AddFieldS()
    {
      AddField(_razaoSocial); 
      AddField(_endereco);
      AddField(_numero);
      AddField(_complemento);
      AddField(_bairro);
      AddField(_cep);
      AddField(_cnpj);
      AddField(_dddTelefone);
      AddField(_telefone);
      AddField(_dddFax);
      AddField(_fax);
      AddField(_responsavelNome);
      AddField(_responsavelCpfCnpj);
      AddField(_responsavelEmail);
      AddField(_responsavelCrc);
      AddField(_tipoServico);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      var ddsRegistroA = _ddsStore.DdsRegistroA;
      var estabelecimento = _ddsStore.Estabelecimento;
      var responsavel = _ddsStore.Responsavel;
      var contabilista = _ddsStore.Contabilista;

      // Incrementing rather than assigning keeps the counts that other records already added to
      // the same store.
      _ddsStore.QuantidadeRegistros++;
      _ddsStore.QuantidadeRegistrosC++;

      _razaoSocial.Value = estabelecimento.Nome;
      _endereco.Value = estabelecimento.Endereco;
      _numero.Value = estabelecimento.Numero;
      _complemento.Value = estabelecimento.Complemento;
      _bairro.Value = estabelecimento.Bairro;
      _cep.Value = estabelecimento.Cep;
      // The CNPJ, phone and fax numbers go through NoSimbols before being written; the name and
      // address fields go in as stored.
      _cnpj.Value = estabelecimento.Cnpj.NoSimbols();
      // The DDD values for phone and fax are written as stored; only the number parts go through
      // NoSimbols.
      _dddTelefone.Value = estabelecimento.FoneDDD;
      _telefone.Value = estabelecimento.Fone.NoSimbols();
      _dddFax.Value = estabelecimento.FaxDDD;
      _fax.Value = estabelecimento.Fax.NoSimbols();

      // The responsible-person block is filled entirely from the contabilista.
      _responsavelNome.Value = contabilista.Nome;
      // A CPF wins whenever it is non-null and non-empty. A null or empty CPF falls back to the
      // CNPJ, so Cpf null with a CNPJ set writes the CNPJ.
      _responsavelCpfCnpj.Value =  contabilista.Cpf.IsNullOrEmpty() ? contabilista.Cnpj.NoSimbols() : contabilista.Cpf.NoSimbols();
      _responsavelEmail.Value = contabilista.Email;
      _responsavelCrc.Value = contabilista.Crc.NoSimbols(); 
      // The service type is read from the A-record data, not from the establishment.
      _tipoServico.Value = ddsRegistroA.TipoServico;

      // All sixteen fields are assigned before the line is written, and child records follow this
      // line.
      AppendLine(stringBuilder);
      foreach (var registro in Registros)
      {
        registro.Append(stringBuilder);
      }
    }
  }
}
