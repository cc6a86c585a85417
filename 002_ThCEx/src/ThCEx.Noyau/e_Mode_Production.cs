/*
 * Production modes. Numbering starts at 1, not the default 0.
 */
namespace ThCEx.Noyau
{
    internal enum e_Mode_Production
    {
        chauff = 1,
        refroid,
        chauff_refroid,
        chauff_ecs_cont,
        chauff_ecs_inter = 4,
        ecs_cont = 5,
        ecs_inter = 5
    }
}
