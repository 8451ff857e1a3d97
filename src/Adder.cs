/*
 * Its add method ignores both arguments and returns a new, empty Curves.
 */
namespace visual
{
    public class Adder
    {
        public Adder() { }

        public Curves add(Curves c, PhisArea a) 
        {
            Curves cr = new Curves();
            
            return cr;
        }
    }
}
