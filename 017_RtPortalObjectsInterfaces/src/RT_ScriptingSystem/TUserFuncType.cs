/*
 * Byte-sized enum of nine values, numbered 0 through 8 in declared order.
 */
using RT_ScriptingSystem;
using Basic;

namespace RT_ScriptingSystem
{
    public enum TUserFuncType : byte { ePStrRBool, ePStr2RBool, ePDoubleRDouble, ePDouble2RBool, ePDouble4RBool, ePIntRBool, eRDouble, eRStr, eRBool }
}
