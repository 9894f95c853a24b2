/* Stand-in for the Windows user32 library, for the calls the MELMELIA windows make on these paths:
   GetFocus (161 XJForm.ProcessCmdKey) and EnumWindows with GetWindowThreadProcessId, GetWindowTextLengthW,
   GetWindowTextW and IsWindowVisible (136's search for the OrCAD Capture main window).
   The program runs here on Mono's own window system: the process's top-level windows are the forms it has
   open (System.Windows.Forms.Application.OpenForms), read through Mono's embedding API (the runtime the
   library is loaded into), and a window handle is a control's Handle. GetFocus reports no window: the
   keyboard focus is kept by Mono's window system. The library is linked to Mono's own user32 support
   library (libMonoSupportW), so the calls Mono serves there (SendMessageA, SetWindowPos, ...) are still
   found through this one. */
#include <stddef.h>
#include <stdint.h>
#include <unistd.h>
#include <sys/syscall.h>
#include <mono/metadata/class.h>
#include <mono/metadata/debug-helpers.h>
#include <mono/metadata/image.h>
#include <mono/metadata/object.h>

typedef void *HWND;
typedef int BOOL;
typedef uint32_t DWORD;
typedef BOOL (*WNDENUMPROC)(HWND hwnd, void *lParam);

HWND GetFocus(void)
{
    return NULL;
}

static MonoClass *forms_class(const char *name)
{
    MonoImage *image = mono_image_loaded("System.Windows.Forms");
    return image != NULL ? mono_class_from_name(image, "System.Windows.Forms", name) : NULL;
}

/* Calls the method of the given description ("Type:Name(parameters)") on the target (or, for a static
   method, on the class); null where it is not found or throws. */
static MonoObject *invoke(MonoClass *klass, MonoObject *target, const char *description, void **args)
{
    MonoMethodDesc *desc = mono_method_desc_new(description, 1);
    MonoMethod *method = NULL;
    MonoObject *exception = NULL;
    MonoObject *result;

    if (target != NULL)
        klass = mono_object_get_class(target);
    for (; klass != NULL && method == NULL; klass = mono_class_get_parent(klass))
        method = mono_method_desc_search_in_class(desc, klass);
    mono_method_desc_free(desc);
    if (method == NULL)
        return NULL;
    result = mono_runtime_invoke(method, target, args, &exception);
    return exception != NULL ? NULL : result;
}

/* The control whose handle this is, or null. */
static MonoObject *control(HWND hwnd)
{
    void *args[] = { &hwnd };
    MonoClass *klass = forms_class("Control");
    return klass != NULL ? invoke(klass, NULL, ":FromHandle(intptr)", args) : NULL;
}

static MonoString *text(HWND hwnd)
{
    MonoObject *window = control(hwnd);
    return window != NULL ? (MonoString *)invoke(NULL, window, ":get_Text()", NULL) : NULL;
}

/* Calls the callback once for each top-level window (open form), until it returns false. */
BOOL EnumWindows(WNDENUMPROC callback, void *lParam)
{
    MonoClass *application = forms_class("Application");
    MonoObject *forms = application != NULL ? invoke(application, NULL, ":get_OpenForms()", NULL) : NULL;
    MonoObject *count = forms != NULL ? invoke(NULL, forms, ":get_Count()", NULL) : NULL;
    int i;

    for (i = 0; count != NULL && i < *(int *)mono_object_unbox(count); i++) {
        void *args[] = { &i };
        MonoObject *form = invoke(NULL, forms, ":get_Item(int)", args);
        MonoObject *handle = form != NULL ? invoke(NULL, form, ":get_Handle()", NULL) : NULL;
        if (handle != NULL && !callback(*(HWND *)mono_object_unbox(handle), lParam))
            break;
    }
    return 1;
}

/* Every window here is this process's, made and used on the thread that asks. */
DWORD GetWindowThreadProcessId(HWND hwnd, DWORD *processId)
{
    if (control(hwnd) == NULL)
        return 0;
    if (processId != NULL)
        *processId = (DWORD)getpid();
    return (DWORD)syscall(SYS_gettid);
}

BOOL IsWindowVisible(HWND hwnd)
{
    MonoObject *window = control(hwnd);
    MonoObject *visible = window != NULL ? invoke(NULL, window, ":get_Visible()", NULL) : NULL;
    return visible != NULL && *(MonoBoolean *)mono_object_unbox(visible);
}

int GetWindowTextLengthW(HWND hwnd)
{
    MonoString *title = text(hwnd);
    return title != NULL ? mono_string_length(title) : 0;
}

/* Copies at most maxCount - 1 characters and a terminating null; returns the number copied. */
int GetWindowTextW(HWND hwnd, mono_unichar2 *buffer, int maxCount)
{
    MonoString *title = text(hwnd);
    int length = title != NULL ? mono_string_length(title) : 0;
    int i;

    if (maxCount <= 0)
        return 0;
    if (length > maxCount - 1)
        length = maxCount - 1;
    for (i = 0; i < length; i++)
        buffer[i] = mono_string_chars(title)[i];
    buffer[length] = 0;
    return length;
}
