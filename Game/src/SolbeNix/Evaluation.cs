/*
 * Plain data holder with six public int fields and no behaviour or validation of its own.
 */
namespace SolbeNix
{
    public class Evaluation
    {
        public int is_evaluation_facebook;
        public int is_evaluation_google;
        public int is_evaluation_ios;
        public int is_played_today;
        public int is_show_today;
        public int reset_time;
    }
}
