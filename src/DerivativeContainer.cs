/*
 * Holds inspector references to two word rows, the first and second derivative.
 */
using UnityEngine;

public class DerivativeContainer : MonoBehaviour
{
    public WordContainer firstDerivative;
    public WordContainer secondDerivative;
}
