/*
 * Declares a licensing class that has no members or behavior.
 */
using VisageSDK;

namespace DorbeTra {
    public class VisageLicensing {
    }


}
