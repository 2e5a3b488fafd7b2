/*
 * Wraps text in a paragraph tag without escaping it; null or empty text gives the self-closing
 * <p/>.
 */
namespace Welteria.Tools {
    public class Html {
        public static string P(string contenu) {
            if ((contenu == null) || (contenu == string.Empty)) {
                return "<p/>";
            } else {
                return "<p>" + contenu + "</p>";
            }
        }
    }
}
