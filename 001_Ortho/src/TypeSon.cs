/*
 * Four sound cases, ToucheCaractere through MotOk, valued 0 to 3 in declaration order.
 */
namespace Ortho
{
    public enum TypeSon { ToucheCaractere, ToucheValidation, MotErreur, MotOk }
}
