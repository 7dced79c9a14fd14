/*
 * Writes 1220 lines for a list of DIMPRegistro1220 items passed in by a parent record through the
 * IRegistroFilho overload of Append. The field set is fixed at construction from CodigoVersao.
 * Versions listed in ConstantesDIMP.VersaoAnterior get five fields, and any other version also
 * gets ID_PEDIDO. The params overload of Append has an empty body.
 */
#nullable disable
using System;
using System.Collections.Generic;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1;

public class Registro1220 : Registro, IRegistroFilho
{
    private readonly IDIMPCargaDeDados _dimpCargaDeDados;
    private readonly Alpha _ufDestinatario = new Alpha("UF_DEST", 2);
    private readonly Alpha _chaveNF = new Alpha("CHAVE_NF", 44);
    private readonly Alpha _cnpjDestinatario = new Alpha("CNPJ_DEST", 14);
    private readonly Alpha _cpfDestinatario = new Alpha("CPF_DEST", 11);
    private readonly Alpha _idDestinatario = new Alpha("ID_DEST", 20);
    private readonly Alpha _idPedido = new Alpha("ID_PEDIDO", 255);
    public Registro1220(IDIMPCargaDeDados dimpCargaDeDados)
        : base("1220")
    { 
        _dimpCargaDeDados = dimpCargaDeDados;
        base.NewLineCharacter = "\r\n";
		AdicionarCampos();
    }

    private void AdicionarCampos() 
    {
        // The layout depends on data read in the constructor, so CodigoVersao must be loaded
        // before this record is built. A later change of version does not change the fields
        // already registered.
        if (ConstantesDIMP.VersaoAnterior.Contains(_dimpCargaDeDados.DIMPEscrituracao.CodigoVersao))
        {
            LayoutAnterior();
            return;
        }
        
        Layout10();
    }

    private void LayoutAnterior()
    {
        AddField(_ufDestinatario);
		AddField(_chaveNF);
		AddField(_cnpjDestinatario);
		AddField(_cpfDestinatario);
		AddField(_idDestinatario);
    }

    private void Layout10()
    {
        AddField(_ufDestinatario);
		AddField(_chaveNF);
		AddField(_cnpjDestinatario);
		AddField(_cpfDestinatario);
		AddField(_idDestinatario);
		AddField(_idPedido);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
    }

    public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
    {
        // registros must be a List<DIMPRegistro1220>. Any other type makes the as cast yield null,
        // and foreach over null throws NullReferenceException. An empty list writes nothing.
        foreach (var registro0220Adicional in registros as List<DIMPRegistro1220>)
        {
            _ufDestinatario.Value = registro0220Adicional.UFDestinatario;
            _chaveNF.Value = registro0220Adicional.ChaveNF;
            _cnpjDestinatario.Value = registro0220Adicional.CNPJDestinatario;
            _cpfDestinatario.Value = registro0220Adicional.CPFDestinatario;
            _idDestinatario.Value = registro0220Adicional.IdDestinatario;
            // IdPedido is assigned in both layouts, but in the older one _idPedido is not a
            // registered field.
            _idPedido.Value = registro0220Adicional.IdPedido;
            AppendLine(stringBuilder);
        }
    }
}
