/*
 * Width and height pair in the Win32 SIZE layout, cx then cy.
 */
namespace ralralio {
    internal struct SIZE {
        public int cx;
        public int cy;
    }
}
