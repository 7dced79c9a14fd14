/*
 * Looks up a SEF II operation class by CFOP, either as a code string or as an object.
 */
using System;

namespace GaldeZa.DI.SefII
{
    public interface IClasseOperacaoIcmRepository
    {
        String GetCodigoByCfop(string cfop);
        ClasseOperacaoNatruezaSef GetByCfop(string cfop);
    }
}
