#!/usr/bin/env python3
"""Turns the R.java that aapt makes from Resources/ into the head's Resource class (C#)."""
import re, sys

source, target, namespace = sys.argv[1], sys.argv[2], sys.argv[3]
names = {'attr': 'Attribute', 'id': 'Id'}
lines = ['// Made at build time by ResourceDesigner.py from aapt\'s R.java.', 'namespace %s' % namespace, '{',
         '    public partial class Resource', '    {']
for kind, body in re.findall(r'public static final class (\w+) \{(.*?)\n    \}', open(source).read(), re.S):
    fields = re.findall(r'public static final int (\w+)=(0x[0-9a-f]+);', body)
    if fields:
        lines.append('        public partial class %s' % names.get(kind, kind[:1].upper() + kind[1:]))
        lines.append('        {')
        lines += ['            public const int %s = %s;' % field for field in fields]
        lines.append('        }')
lines += ['    }', '}']
open(target, 'w').write('\n'.join(lines) + '\n')
