/*
 * Writes one "E" line for each taxpayer grouping in MovimentosAgrupadosPorContribuinte from the
 * shared IDdsStore. The same fourteen field objects are reused for every line. Append resets the E
 * count to zero, then for each grouping adds one to both the total and the E count, fills the
 * fields and writes the line. Child records are appended once, after all E lines, not after each
 * one.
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
  public class RegistroE : RegistroDds
  {
    private readonly IDdsStore _ddsStore;

    private readonly AlphaDac _cpfCnpjPassaporte = new("Cpf/Cnpj/Passaporte", 20);
    private readonly AlphaDac _inscricaoMunicipal = new("Incrição Municipal", 7);
    private readonly AlphaDac _razaoSocial = new("Razão Social", 55);
    private readonly AlphaDac _endereco = new("Endereço", 35);
    private readonly AlphaDac _numero = new("Número", 5);
    private readonly AlphaDac _complemento = new("Complemento", 12);
    private readonly AlphaDac _bairro = new("Bairro/Distrito", 19);
    private readonly AlphaDac _municipio = new("Municipio", 25);
    private readonly AlphaDac _estado = new("Estado", 2);
    private readonly AlphaCep _cep = new("CEP", 9);
    private readonly NumericoDes _telefone = new("Telefone", 10, true, true);
    private readonly NumericoDes _fax = new("Fax", 10, true, true);
    private readonly AlphaDac _email = new("Email", 35);
    private readonly AlphaDac _estrangeiro = new("Estrangeiro", 1);

    public RegistroE(IDdsStore ddsStore) : base("E")
    {
      AddFieldS();
      _ddsStore = ddsStore;
    }

    void AddFieldS()
    {
      AddField(_cpfCnpjPassaporte); 
      AddField(_inscricaoMunicipal); 
      AddField(_razaoSocial);
      AddField(_endereco);
      AddField(_numero);
      AddField(_complemento);
      AddField(_bairro);
      AddField(_municipio);
      AddField(_estado);
      AddField(_cep);
      AddField(_telefone);
      AddField(_fax);
      AddField(_email);
      AddField(_estrangeiro);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      var movimentos = _ddsStore.MovimentosAgrupadosPorContribuinte;

      // Only the E count is reset, so it ends equal to the number of groupings written; three
      // groupings leave it at 3. The total keeps what earlier records added.
      _ddsStore.QuantidadeRegistrosE = 0;
      foreach (var movimento in movimentos)
      {
        _ddsStore.QuantidadeRegistros++;
        _ddsStore.QuantidadeRegistrosE++;

        // A CPF is preferred when present; a null or empty Cpf writes the Cnpj instead. Both
        // values come from the grouping itself, while the remaining fields come from its
        // Participante.
        _cpfCnpjPassaporte.Value = movimento.Cpf.IsNullOrEmpty()? movimento.Cnpj.NoSimbols(): movimento.Cpf.NoSimbols();
        _inscricaoMunicipal.Value = movimento.Participante.Im.NoSimbols();
        _razaoSocial.Value = movimento.Participante.Nome; 
        _endereco.Value = movimento.Participante.Endereco;
        _numero.Value = movimento.Participante.Numero;
        _complemento.Value = movimento.Participante.Complemento;
        _bairro.Value = movimento.Participante.Bairro;
        _municipio.Value = movimento.Participante.NomeMunicipio;
        _estado.Value = movimento.Participante.State;
        _cep.Value = movimento.Participante.Cep;
        // Telephone and fax are stripped with NoSimbols and placed in numeric fields ten wide.
        _telefone.Value = movimento.Participante.Fone1.NoSimbols();
        _fax.Value = movimento.Participante.FoneFax.NoSimbols();
        _email.Value = movimento.Participante.Email; 
        // The foreign flag is "N" when the participant's country code is Brazil and "S" otherwise.
        _estrangeiro.Value = movimento.Participante.IsCodigoPaisBrasil() ? "N" : "S";
        
        // The fields are overwritten on every pass, so each line carries only the current
        // grouping's values.
        AppendLine(stringBuilder);
      }

      // This runs once after the loop, so an empty grouping list still appends the child records.
      foreach (var registro in Registros)
      {
        registro.Append(stringBuilder);
      }
    }
  }
}
