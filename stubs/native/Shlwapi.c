/*
 * Stand-in for Shlwapi.dll's StrCmpLogicalW, which SolmeTo's comparers P/Invoke; Windows has it,
 * Mono does not. Built by gcc with SolmeTo (libShlwapi.so) and mapped by SolmeTo.dll.config.
 * Compares two UTF-16 strings the way Explorer orders names: runs of digits by their value,
 * everything else character by character with case ignored. Returns -1, 0 or 1.
 */
#include <stdint.h>
#include <wctype.h>

static int is_digit(uint16_t c)
{
    return c >= '0' && c <= '9';
}

int StrCmpLogicalW(const uint16_t *a, const uint16_t *b)
{
    while (*a && *b) {
        if (is_digit(*a) && is_digit(*b)) {
            const uint16_t *ea, *eb;
            long la, lb;
            while (*a == '0' && is_digit(a[1])) a++;
            while (*b == '0' && is_digit(b[1])) b++;
            for (ea = a; is_digit(*ea); ea++);
            for (eb = b; is_digit(*eb); eb++);
            la = ea - a;
            lb = eb - b;
            if (la != lb)
                return la < lb ? -1 : 1;
            for (; a < ea; a++, b++)
                if (*a != *b)
                    return *a < *b ? -1 : 1;
        } else {
            wint_t ca = towlower(*a), cb = towlower(*b);
            if (ca != cb)
                return ca < cb ? -1 : 1;
            a++;
            b++;
        }
    }
    return *a ? 1 : *b ? -1 : 0;
}
