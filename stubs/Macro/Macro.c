/*
 * Stands in for the native macro engine (Macro.dll): the calls that MacroInterface's Sequencer
 * makes, for the script format that the control panel writes, one action a line:
 *   Down <key>, Up <key>, AppExec <command line>
 * Blank and unknown lines hold no action. Playing is what can't be done here (injecting keys,
 * starting a program): each played action is written as one line to standard output, or
 * appended to the file that MACRO_PLAY_FILE names.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
    int id;
    int count;
    int capacity;
    char **actions;
} Macro;

typedef struct
{
    Macro **macros;
    int count;
    int nextId;
} Sequencer;

/* Copies the line without its surrounding white space into out; returns out. */
static char *trim(const char *line, char *out, size_t size)
{
    size_t length;
    while (*line != '\0' && isspace((unsigned char)*line))
        line++;
    strncpy(out, line, size - 1);
    out[size - 1] = '\0';
    length = strlen(out);
    while (length > 0 && isspace((unsigned char)out[length - 1]))
        out[--length] = '\0';
    return out;
}

/* 1 for a line that holds an action, 0 for a blank or unknown one. */
static int parse(const char *line, char *action, size_t size)
{
    const char *argument;
    trim(line, action, size);
    if (strncmp(action, "Down ", 5) == 0 || strncmp(action, "Up ", 3) == 0)
    {
        /* One key name after the verb. */
        argument = strchr(action, ' ') + 1;
        return *argument != '\0' && strchr(argument, ' ') == NULL;
    }
    if (strncmp(action, "AppExec ", 8) == 0)
        return action[8] != '\0';
    return 0;
}

static Macro *find(Sequencer *sequencer, int id)
{
    int i;
    for (i = 0; i < sequencer->count; i++)
        if (sequencer->macros[i]->id == id)
            return sequencer->macros[i];
    return NULL;
}

static void free_macro(Macro *macro)
{
    int i;
    for (i = 0; i < macro->count; i++)
        free(macro->actions[i]);
    free(macro->actions);
    free(macro);
}

void *MacroSequencer_Create(void)
{
    return calloc(1, sizeof(Sequencer));
}

int MacroSequencer_ClearAll(void *value)
{
    Sequencer *sequencer = value;
    int i;
    for (i = 0; i < sequencer->count; i++)
        free_macro(sequencer->macros[i]);
    free(sequencer->macros);
    sequencer->macros = NULL;
    sequencer->count = 0;
    return 0;
}

int MacroSequencer_Delete(void *value)
{
    MacroSequencer_ClearAll(value);
    free(value);
    return 0;
}

int MacroSequencer_GetActionCount(void *value, const char *line)
{
    char action[4096];
    (void)value;
    return line != NULL ? parse(line, action, sizeof action) : 0;
}

/* The name (UTF-16, may be null) is not kept: macros are played by id. */
void *MacroSequencer_CreateNewMacro(void *value, const unsigned short *name, int actionCount)
{
    Sequencer *sequencer = value;
    Macro **macros = realloc(sequencer->macros, (sequencer->count + 1) * sizeof(Macro *));
    Macro *macro;
    (void)name;
    if (macros == NULL)
        return NULL;
    sequencer->macros = macros;
    macro = calloc(1, sizeof(Macro));
    if (macro == NULL)
        return NULL;
    macro->id = sequencer->nextId++;
    macro->actions = calloc(actionCount > 0 ? actionCount : 1, sizeof(char *));
    macro->capacity = macro->actions != NULL && actionCount > 0 ? actionCount : 0;
    sequencer->macros[sequencer->count++] = macro;
    return macro;
}

int MacroSequencer_AddLine(void *value, void *handle, const char *line)
{
    Macro *macro = handle;
    char action[4096];
    (void)value;
    if (macro == NULL || line == NULL || macro->count >= macro->capacity || !parse(line, action, sizeof action))
        return 0;
    macro->actions[macro->count] = strdup(action);
    if (macro->actions[macro->count] == NULL)
        return 0;
    macro->count++;
    return 1;
}

int MacroSequencer_GetMacroId(void *handle)
{
    return handle != NULL ? ((Macro *)handle)->id : -1;
}

void MacroSequencer_ExecuteMacroId(void *value, int id)
{
    Macro *macro = find(value, id);
    const char *path = getenv("MACRO_PLAY_FILE");
    FILE *out;
    int i;
    if (macro == NULL)
        return;
    out = path != NULL ? fopen(path, "a") : stdout;
    if (out == NULL)
        return;
    for (i = 0; i < macro->count; i++)
        fprintf(out, "%s\n", macro->actions[i]);
    if (out == stdout)
        fflush(out);
    else
        fclose(out);
}
